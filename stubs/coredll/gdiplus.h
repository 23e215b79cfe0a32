/* The few calls of libgdiplus (Debian's package, the GDI+ that Mono's System.Drawing runs on)
 * that the device stand-ins draw through. Under Mono an HDC from Graphics.GetHdc() is
 * libgdiplus's own graphics, and GdipCreateFromHDC gives a graphics that draws on its image. */
#include <stdint.h>

int GdipCreateFromHDC(void *hdc, void **graphics);
int GdipDeleteGraphics(void *graphics);
int GdipCreateSolidFill(uint32_t argb, void **brush);
int GdipDeleteBrush(void *brush);
int GdipFillRectangleI(void *graphics, void *brush, int x, int y, int width, int height);
int GdipLoadImageFromFile(const uint16_t *filename, void **image);
int GdipSetInterpolationMode(void *graphics, int interpolationMode);
int GdipDrawImageRectI(void *graphics, void *image, int x, int y, int width, int height);
int GdipDisposeImage(void *image);
