/*
 * Stand-in for the native PDFLib.dll that TrimEngine calls, which can't be had here.
 * Built to libPDFLib.so beside the exe, where Mono finds "PDFLib.dll"; the PDF work is
 * handed to MuPDF. Only the functions TrimEngine calls. Pages are 1-based, sizes and
 * margins are in points, margins in left, bottom, right, top order.
 */
#include <mupdf/fitz.h>
#include <mupdf/pdf.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double w, h, margin[4]; } page_info;

static fz_context *ctx;
static pdf_document *doc;
static int page_count;
static page_info *pages;
static int draw_w, draw_h;
/* Every bitmap handed out stays valid until the document is closed. */
static unsigned char **buffers;
static int buffer_count;

int CreatePDFEngine(void)
{
    if (!ctx)
    {
        ctx = fz_new_context(NULL, NULL, FZ_STORE_DEFAULT);
        if (ctx)
            fz_register_document_handlers(ctx);
    }
    return ctx != NULL;
}

int ClosePDFFile(void)
{
    int i;
    if (doc)
        pdf_drop_document(ctx, doc);
    for (i = 0; i < buffer_count; i++)
        free(buffers[i]);
    free(buffers);
    free(pages);
    doc = NULL;
    pages = NULL;
    buffers = NULL;
    buffer_count = page_count = draw_w = draw_h = 0;
    return 1;
}

int FreePDFEngine(void)
{
    ClosePDFFile();
    if (ctx)
        fz_drop_context(ctx);
    ctx = NULL;
    return 1;
}

/* Reads each page's MediaBox and CropBox, then sets the CropBox to the MediaBox, so that
 * pages draw whole; SavePDFFile puts the margins back. */
int OpenPDFFile(const char *name)
{
    int i;
    ClosePDFFile();
    if (!ctx)
        return 0;
    fz_try(ctx)
    {
        doc = pdf_open_document(ctx, name);
        page_count = pdf_count_pages(ctx, doc);
        pages = calloc(page_count, sizeof(page_info));
        for (i = 0; i < page_count; i++)
        {
            pdf_obj *page = pdf_lookup_page_obj(ctx, doc, i);
            fz_rect media = pdf_to_rect(ctx, pdf_dict_get_inheritable(ctx, page, PDF_NAME(MediaBox)));
            pdf_obj *crop_obj = pdf_dict_get_inheritable(ctx, page, PDF_NAME(CropBox));
            fz_rect crop = crop_obj ? fz_intersect_rect(pdf_to_rect(ctx, crop_obj), media) : media;
            pages[i].w = media.x1 - media.x0;
            pages[i].h = media.y1 - media.y0;
            pages[i].margin[0] = crop.x0 - media.x0;
            pages[i].margin[1] = crop.y0 - media.y0;
            pages[i].margin[2] = media.x1 - crop.x1;
            pages[i].margin[3] = media.y1 - crop.y1;
            pdf_dict_put_rect(ctx, page, PDF_NAME(CropBox), media);
        }
    }
    fz_catch(ctx)
    {
        ClosePDFFile();
        return 0;
    }
    return 1;
}

int GetPDFPageCount(void)
{
    return page_count;
}

static page_info *page_at(int page)
{
    return page >= 1 && page <= page_count ? &pages[page - 1] : NULL;
}

int GetPDFPageSize(int page, double *width, double *height)
{
    page_info *p = page_at(page);
    if (!p)
        return 0;
    *width = p->w;
    *height = p->h;
    return 1;
}

void SetPDFDrawSize(int width, int height)
{
    draw_w = width;
    draw_h = height;
}

int GetPDFDrawSize(int *width, int *height)
{
    *width = draw_w;
    *height = draw_h;
    return 1;
}

int GetPDFPageMargin(int page, double *left, double *bottom, double *right, double *top)
{
    page_info *p = page_at(page);
    if (!p)
        return 0;
    *left = p->margin[0];
    *bottom = p->margin[1];
    *right = p->margin[2];
    *top = p->margin[3];
    return 1;
}

int SetPDFPageMargin(int page, double left, double bottom, double right, double top)
{
    page_info *p = page_at(page);
    if (!p)
        return 0;
    p->margin[0] = left;
    p->margin[1] = bottom;
    p->margin[2] = right;
    p->margin[3] = top;
    return 1;
}

/* Draws the page at the draw size: 24-bit B, G, R pixels, rows from the page's bottom up. */
void *GetPDFPageBitmap(int page, int *width, int *height, int *stride, double *dpi)
{
    page_info *p = page_at(page);
    fz_page *fpage = NULL;
    fz_pixmap *pix = NULL;
    fz_device *dev = NULL;
    unsigned char *bits = NULL, **grown;
    int w, h, row, x;
    if (!p || !doc)
        return NULL;
    w = draw_w > 0 ? draw_w : (int)p->w;
    h = draw_h > 0 ? draw_h : (int)p->h;
    if (w < 1 || h < 1)
        return NULL;
    fz_var(fpage);
    fz_var(pix);
    fz_var(dev);
    fz_var(bits);
    fz_try(ctx)
    {
        fz_rect bounds;
        fz_matrix ctm;
        fpage = fz_load_page(ctx, (fz_document *)doc, page - 1);
        bounds = fz_bound_page(ctx, fpage);
        ctm = fz_concat(fz_translate(-bounds.x0, -bounds.y0),
            fz_scale(w / (bounds.x1 - bounds.x0), h / (bounds.y1 - bounds.y0)));
        pix = fz_new_pixmap(ctx, fz_device_rgb(ctx), w, h, NULL, 0);
        fz_clear_pixmap_with_value(ctx, pix, 255);
        dev = fz_new_draw_device(ctx, fz_identity, pix);
        fz_run_page(ctx, fpage, dev, ctm, NULL);
        fz_close_device(ctx, dev);
        *stride = (w * 3 + 3) & ~3;
        bits = calloc((size_t)*stride, h);
        grown = realloc(buffers, (buffer_count + 1) * sizeof(*buffers));
        if (!bits || !grown)
            fz_throw(ctx, FZ_ERROR_GENERIC, "out of memory");
        buffers = grown;
        buffers[buffer_count++] = bits;
        for (row = 0; row < h; row++)
        {
            unsigned char *src = fz_pixmap_samples(ctx, pix) + (size_t)(h - 1 - row) * fz_pixmap_stride(ctx, pix);
            unsigned char *dst = bits + (size_t)row * *stride;
            for (x = 0; x < w; x++, src += 3, dst += 3)
            {
                dst[0] = src[2];
                dst[1] = src[1];
                dst[2] = src[0];
            }
        }
        *width = w;
        *height = h;
        *dpi = 72.0 * w / p->w;
    }
    fz_always(ctx)
    {
        fz_drop_device(ctx, dev);
        fz_drop_pixmap(ctx, pix);
        fz_drop_page(ctx, fpage);
    }
    fz_catch(ctx)
    {
        if (buffer_count == 0 || buffers[buffer_count - 1] != bits)
            free(bits);
        return NULL;
    }
    return bits;
}

/* Writes the document with each page's CropBox set to its MediaBox less its margins. */
int SavePDFFile(const char *name)
{
    int i;
    if (!doc)
        return 0;
    fz_try(ctx)
    {
        for (i = 0; i < page_count; i++)
        {
            pdf_obj *page = pdf_lookup_page_obj(ctx, doc, i);
            fz_rect box = pdf_to_rect(ctx, pdf_dict_get_inheritable(ctx, page, PDF_NAME(MediaBox)));
            box.x0 += pages[i].margin[0];
            box.y0 += pages[i].margin[1];
            box.x1 -= pages[i].margin[2];
            box.y1 -= pages[i].margin[3];
            pdf_dict_put_rect(ctx, page, PDF_NAME(CropBox), box);
        }
        pdf_save_document(ctx, doc, name, &pdf_default_write_options);
    }
    fz_catch(ctx)
        return 0;
    return 1;
}
