/*
 * A pool keyed by prefab name. Awake instantiates one inactive template per prefab under
 * Resources/Prefab/RecyclingObject. Get reuses a released instance or clones the template, then
 * activates it and calls RecyclingObject.Init. Release calls the Release hook, deactivates and
 * reparents the object, and queues it. A returned object must keep its name, because the name is
 * the key.
 */
using UnityEngine;
using System.Collections.Generic;

#pragma warning disable 0649

//Resources/Prefab/RecyclingObjectフォルダ以下にプレハブオブジェクトを追加することで管理できるオブジェクトプール
public class RecyclingObjectPool : MonoBehaviour
{
	private Dictionary<string, GameObject> _originalDict = new Dictionary<string, GameObject>();		//RecyclingObjectフォルダ以下のオブジェクト(自動取得されたもの)が入ります
	private Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();	//リサイクルオブジェクト


	void Awake()
	{
		var Objects = new List<GameObject>(Resources.LoadAll<GameObject>("Prefab/RecyclingObject"));

		for (int i = 0; i < Objects.Count; i++)
		{
			var obj = Instantiate(Objects[i]);

			obj.transform.parent = this.transform;
			obj.name = Objects[i].name;
			obj.transform.position = Vector3.zero;

			// Prefabs that share a name overwrite the earlier template entry, but the earlier
			// instance stays as an inactive child.
			_originalDict[obj.name] = obj;
			_pool[obj.name] = new List<GameObject>();

			obj.SetActive(false);
		}
	}

	//オブジェクトを取得
	public GameObject Get(string objectName)
	{
		GameObject retObj = null;

		//名前がない エラー
		if (string.IsNullOrEmpty(objectName))
		{
			Debug.LogError("名前がありません！");
		}
		else if (!_pool.ContainsKey(objectName))
		{
			Debug.LogError(objectName + "はありません！");
		}

		//保留中のリサイクルオブジェクトがある場合、再利用
		if (_pool[objectName].Count > 0)
		{
			// The oldest released instance is reused first.
			retObj = _pool[objectName][0];
			_pool[objectName].Remove(retObj);
		}
		else
		{
			//リサイクルオブジェクトがない場合、生成
			retObj = GameObject.Instantiate(_originalDict[objectName]);
			// The name is set back to the key because Instantiate appends "(Clone)", and Release
			// looks up the list by name.
			retObj.name = objectName;
			retObj.transform.parent = this.transform;
		}

		retObj.SetActive(true);

		if (retObj.GetComponent<RecyclingObject>() != null)
		{
			retObj.GetComponent<RecyclingObject>().Init();
		}

		return retObj;
	}

	//追加したオブジェクトを返還
	public void Release(GameObject target)
	{
		if (target.GetComponent<RecyclingObject>() != null)
		{
			target.GetComponent<RecyclingObject>().Release();
		}

		target.SetActive(false);
		target.transform.parent = this.transform;
		// target.name must be one of the pool's keys.
		_pool[target.name].Add(target);
	}
}
