/*
 * Plain serializable record of ad unit settings, plus a one-value banner type enum.
 */
using System;

[Serializable]
public class ADUnitInfo
{
    public string ID;
    public MoPubBannerType bannerType;
    public bool isBottom;
    public string adUnitID;
}

public enum MoPubBannerType
{
    YoIamADummy
}
