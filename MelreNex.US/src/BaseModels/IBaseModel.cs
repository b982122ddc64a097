namespace MelreNex.US.BaseModels
{
    /// <summary>
    /// Every stored model; the key comes with IBaseAutoIncrementModel or IBaseUuidModel.
    /// </summary>
    public interface IBaseModel
    {
    }
}
