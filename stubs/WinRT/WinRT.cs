// Stand-in for the Windows Runtime types that the library names, which do not run here.
// Only what the library's files use: the type of ADPic.Pic, and namespaces they import.

namespace Windows.UI.Xaml.Media.Imaging
{
    /// <summary>
    /// 图片（stand-in: holds no pixels）
    /// </summary>
    public class BitmapImage
    {
    }
}

namespace Windows.UI.Popups
{
}

namespace Windows.UI.Core
{
}

namespace Windows.Storage.Streams
{
}
