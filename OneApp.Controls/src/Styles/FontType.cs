namespace OneApp.Controls.Styles
{
    /// <summary>
    /// Weight of the RalvinexSupreme font; its name is the suffix of the font file name (see
    /// Typography.GetFontPath).
    /// </summary>
    public enum FontType
    {
        Regular,
        Medium,
        Bold
    }
}
