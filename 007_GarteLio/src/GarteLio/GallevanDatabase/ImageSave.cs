namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The file format a slab image is saved in (.jpg or .png).
    /// </summary>
    public enum ImageSave
    {
        TJPG,
        TPNG
    }
}
