// Stand-in for the native cat-face detector (JNI + OpenCV): no face model; "detected" and the df value come from the picture's luminance contrast, the colour type from its mean colour (none when nothing is detected).
#include <math.h>
#include <time.h>

/* Colour codes of PluginReturnValue (src/CatFaceDetector.cs). */
enum { COLOR_TYPE_NONE = 0, COLOR_TYPE_WHITE = 1, COLOR_TYPE_GRAY = 2, COLOR_TYPE_BLACK = 3,
	COLOR_TYPE_MIKE = 4, COLOR_TYPE_PINK = 5, COLOR_TYPE_BLUE = 6 };

/* Pictures whose luminance deviation (0..127.5) is below this are flat: nothing to detect. */
#define MIN_DEVIATION 8.0

/* colors: width*height Color32 pixels (r,g,b,a bytes). out_detected is a C# bool, marshalled as a 4-byte int. */
void cppDetectCatFace(const unsigned char *colors, int width, int height, double *out_timecost,
	int *out_detected, double *out_dfValue, int *out_colorType)
{
	clock_t start = clock();
	long n = (width > 0 && height > 0) ? (long)width * height : 0;
	double r = 0, g = 0, b = 0, lum = 0, lum2 = 0;
	for (long i = 0; i < n; i++) {
		const unsigned char *p = colors + i * 4;
		double y = 0.299 * p[0] + 0.587 * p[1] + 0.114 * p[2];
		r += p[0]; g += p[1]; b += p[2]; lum += y; lum2 += y * y;
	}
	int color = COLOR_TYPE_NONE;
	double deviation = 0;
	if (n > 0) {
		r /= n; g /= n; b /= n; lum /= n;
		deviation = sqrt(fmax(lum2 / n - lum * lum, 0));
		double max = fmax(r, fmax(g, b)), min = fmin(r, fmin(g, b));
		double sat = max > 0 ? (max - min) / max : 0;
		if (max < 70) color = COLOR_TYPE_BLACK;
		else if (sat < 0.15) color = lum > 180 ? COLOR_TYPE_WHITE : COLOR_TYPE_GRAY;
		else if (b >= r && b >= g) color = COLOR_TYPE_BLUE;
		else if (r >= g && b > g) color = COLOR_TYPE_PINK;
		else color = COLOR_TYPE_MIKE;
	}
	*out_detected = deviation >= MIN_DEVIATION;
	/* About 0..4: a flat picture scores low, a contrasty one high (the game ranks at 0.2, 1.5, 1.8, 2). */
	*out_dfValue = deviation / 32.0;
	*out_colorType = *out_detected ? color : COLOR_TYPE_NONE;
	*out_timecost = (double)(clock() - start) / CLOCKS_PER_SEC;
}
