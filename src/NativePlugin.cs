/*
 * Creates a Java plugin object from a short class name when one is given.
 */
using UnityEngine;

/// <summary>
/// 各プラットフォームのネイティブの処理
/// </summary>
public class NativePlugin : MonoBehaviour
{
    protected AndroidJavaObject _androidPlugin = null;

    /// <summary>
    /// AndroidならクラスにiPhoneなど他のOSはライブラリを命名したときに作られるAPIを生成する
    /// </summary>
    public void Init(System.Func<string, System.IntPtr> init, string androindClassName = "")
    {
        // A null or empty name leaves _androidPlugin null.
        if (!string.IsNullOrEmpty(androindClassName))
        {
            // The short name is placed into a package-qualified format to form the full Java class
            // name.
            string className = string.Format(ANDROIND_CLASS_NAME_FORMAT, androindClassName);

            Debug.Log("ネイティブプラグイン名 : " + className);

            // Androidのクラス生成
            _androidPlugin = new AndroidJavaObject(className);
        }
    }

    private const string ANDROIND_CLASS_NAME_FORMAT = "jp.alredor.ShibuyaBasketBall.{0}";
}
