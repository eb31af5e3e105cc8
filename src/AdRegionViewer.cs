/*
 * Shows placeholder objects over the screen regions where ads appear, each switched on by a bit in
 * one of three inspector flag fields. When the base UIAdjuster calls AdjustUI, each of the seven
 * sample objects is set to half scale if IsIpad() returns true, has every child UI Image recolored
 * to _color, and is activated only when its bit is set. A null sample reference is skipped, so any
 * slot can be left empty.
 */
using UnityEngine;

//広告が表示される位置を確認するためのクラス.
//広告の取得失敗を防ぐために、スクリーンショットを撮るときに表示する.
public class AdRegionViewer : UIAdjuster
{
    /// <summary>
    /// Each member is a separate bit, so values combine; for example Top | BigTop is 5 and turns on
    /// both of those samples while Bottom stays off.
    /// </summary>
    [System.Flags]
    private enum BannerType
    {
        Top = 1,
        Bottom = 1 << 1,
        BigTop = 1 << 2,
    }

    [System.Flags]
    private enum RectangleType
    {
        Top = 1,
        Bottom = 1 << 1,
    }

    [System.Flags]
    private enum IconType
    {
        Title = 1,
        Help = 1 << 1,
    }

    [SerializeField] [EnumFlags] private BannerType _bannerType;
    [SerializeField] [EnumFlags] private RectangleType _rectangleType;
    [SerializeField] [EnumFlags] private IconType _iconType;

    [SerializeField] private GameObject _topBanner;
    [SerializeField] private GameObject _topBigBanner;
    [SerializeField] private GameObject _bottomBanner;
    [SerializeField] private GameObject _topRectangle;
    [SerializeField] private GameObject _bottomRectangle;
    [SerializeField] private GameObject _titleIcon;
    [SerializeField] private GameObject _helpIcon;

    [SerializeField] private Color _color = new Color(1f, 1f, 1f, 0.8f);

    protected override void Awake()
    {
        base.Awake();
    }
	protected override void AdjustUI()
	{
		base.AdjustUI();

        AdjustAdSample(_topBanner, EnumExtensions.HasFlag(_bannerType, BannerType.Top));
        AdjustAdSample(_bottomBanner, EnumExtensions.HasFlag(_bannerType, BannerType.Bottom));
        AdjustAdSample(_topBigBanner, EnumExtensions.HasFlag(_bannerType, BannerType.BigTop));
        AdjustAdSample(_topRectangle, EnumExtensions.HasFlag(_rectangleType, RectangleType.Top));
        AdjustAdSample(_bottomRectangle, EnumExtensions.HasFlag(_rectangleType, RectangleType.Bottom));
        AdjustAdSample(_titleIcon, EnumExtensions.HasFlag(_iconType, IconType.Title));
        AdjustAdSample(_helpIcon, EnumExtensions.HasFlag(_iconType, IconType.Help));
    }

    //広告のサンプルを表示する.
    private void AdjustAdSample(GameObject sample, bool isActive)
    {
        if (sample == null)
            return;

        //iPadでは広告のサイズを補正する.
        var scale = IsIpad() ? 0.5f : 1f;
        sample.transform.SetLocalScale(scale, scale, scale);

        //画像をすべて指定色に入れ替える.
        foreach (var image in sample.GetComponentsInChildren<UnityEngine.UI.Image>())
        {
            image.color = _color;
        }

        // Activation comes last, so a sample that is turned off still gets its scale and color
        // set.
        sample.SetActive(isActive);
    }
}
