using System.Windows.Media.Imaging;

namespace DalnoRio.Dll.Chart;

/// <summary>
/// A picture drawn into a WriteableBitmap of the given size.
/// </summary>
public interface IDraw
{
    void Update(int width, int height, WriteableBitmap bitmap);

    void Draw();
}
