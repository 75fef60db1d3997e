/* Stand-in for Windows' user32.dll on X11: a working replacement for LoadCursorFromFileW alone,
 * the one call the library makes. gdk-pixbuf decodes the .cur or .ani file (by its content),
 * libXcursor makes an X cursor of its frames, and the X cursor id is the handle. */
#include <gdk-pixbuf/gdk-pixbuf.h>
#include <X11/Xcursor/Xcursor.h>
#include <stdlib.h>

#define MOST_FRAMES 256

/* Opened once and kept: an X cursor lives as long as the connection that made it. */
static Display *display;

static XcursorImage *ImageFromPixbuf(GdkPixbuf *pixbuf, int delay)
{
	int width = gdk_pixbuf_get_width(pixbuf), height = gdk_pixbuf_get_height(pixbuf);
	int channels = gdk_pixbuf_get_n_channels(pixbuf), stride = gdk_pixbuf_get_rowstride(pixbuf);
	const guchar *pixels = gdk_pixbuf_get_pixels(pixbuf);
	const gchar *xHot = gdk_pixbuf_get_option(pixbuf, "x_hot");
	const gchar *yHot = gdk_pixbuf_get_option(pixbuf, "y_hot");
	XcursorImage *image = XcursorImageCreate(width, height);
	image->xhot = xHot ? atoi(xHot) : 0;
	image->yhot = yHot ? atoi(yHot) : 0;
	image->delay = delay > 0 ? delay : 0;
	for (int y = 0; y < height; y++)
		for (int x = 0; x < width; x++)
		{
			const guchar *p = pixels + y * stride + x * channels;
			unsigned alpha = channels == 4 ? p[3] : 255;
			/* Xcursor wants ARGB with the colour premultiplied by alpha. */
			image->pixels[y * width + x] = alpha << 24 | (p[0] * alpha / 255) << 16
				| (p[1] * alpha / 255) << 8 | p[2] * alpha / 255;
		}
	return image;
}

/* Windows paths use backslashes: they are read as slashes. Returns 0 when the file is missing
 * or holds no cursor. */
unsigned long LoadCursorFromFileW(const gunichar2 *fileName)
{
	gchar *path = g_utf16_to_utf8(fileName, -1, NULL, NULL, NULL);
	if (!path)
		return 0;
	g_strdelimit(path, "\\", '/');
	GdkPixbufAnimation *animation = gdk_pixbuf_animation_new_from_file(path, NULL);
	g_free(path);
	if (!animation)
		return 0;
	if (!display)
		display = XOpenDisplay(NULL);
	if (!display)
	{
		g_object_unref(animation);
		return 0;
	}
	XcursorImages *images = XcursorImagesCreate(MOST_FRAMES);
	if (gdk_pixbuf_animation_is_static_image(animation))
		images->images[images->nimage++] = ImageFromPixbuf(gdk_pixbuf_animation_get_static_image(animation), 0);
	else
	{
		/* Step through the frames by their own delays until the first one comes round again. */
		GTimeVal time = { 0, 0 };
		GdkPixbufAnimationIter *iter = gdk_pixbuf_animation_get_iter(animation, &time);
		GdkPixbuf *first = gdk_pixbuf_animation_iter_get_pixbuf(iter);
		do
		{
			int delay = gdk_pixbuf_animation_iter_get_delay_time(iter);
			images->images[images->nimage++] = ImageFromPixbuf(gdk_pixbuf_animation_iter_get_pixbuf(iter), delay);
			if (delay <= 0)
				break;
			g_time_val_add(&time, delay * 1000L);
			gdk_pixbuf_animation_iter_advance(iter, &time);
		}
		while (images->nimage < MOST_FRAMES && gdk_pixbuf_animation_iter_get_pixbuf(iter) != first);
		g_object_unref(iter);
	}
	Cursor cursor = XcursorImagesLoadCursor(display, images);
	XcursorImagesDestroy(images);
	g_object_unref(animation);
	/* The program's own connection defines this cursor next: the server must have it by then. */
	XSync(display, False);
	return cursor;
}
