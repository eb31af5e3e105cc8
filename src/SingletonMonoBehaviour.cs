/*
 * Gives components a one-time Init hook and a lazily found scene singleton: the first Instance
 * read searches the scene for a T, runs its Init once, and caches it.
 */
using UnityEngine;

/// <summary>
/// 初期化が必要なMonoBehaviourのGeneric実装
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour
{
    private bool _isInitialized; // 初期化が完了しているか

    /// <summary>
    /// Can be called repeatedly; Init runs only on the first call for this object.
    /// </summary>
    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }
        Init();
        _isInitialized = true;
    }

    /// <summary>
    /// 派生クラスで初期化処理を実装する
    /// </summary>
    protected virtual void Init()
    { }

    protected virtual void Awake()
    { }
}

/// <summary>
/// シングルトンMonoBehaviourのGeneric実装
/// 初回アクセス時にシーンからシングルトンなインスタンスを取得する
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    private static T _instance;

    /// <summary>
    /// シングルトンなインスタンス
    /// InitIfNeededしてくれるので派生クラスでInit()すること
    /// </summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                // With no T in the scene, the error is logged and null is returned, and the search
                // repeats on the next read.
                if (_instance == null)
                {
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }
            }
            return _instance;
        }
    }

    // Awake
    protected sealed override void Awake()
    {
        // 重複チェック
        if (this != Instance)
        {
            // The duplicate is only logged, not removed, and Instance keeps returning the cached
            // object.
            Debug.LogError(typeof(T) + " is duplicated");
        }
    }
}
