namespace ALNOVIK.Garvilix.Common
{
    /// <summary>
    /// GarvilixBindableBase 的另一个名称，供沿用模板名称的视图模型使用
    /// </summary>
    [Windows.Foundation.Metadata.WebHostHidden]
    public abstract class BindableBase : GarvilixBindableBase
    {
    }
}
