/*
 * Stand-in for the ActiveX 3D viewer control and for the one ole32 call that creates it
 * (CoCreateInstance), so that Interop.MibeRel runs under Mono on Linux. It has no window and
 * draws nothing: each call prints one line to standard output instead, and stub_raise_event
 * raises the control's events as a user acting on its window would. The stub_* readers exist
 * for the tests. Build: gcc -shared -fPIC -o libole32.so ole32.c
 */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct Unknown { const struct UnknownVtbl *vtbl; } Unknown;
typedef struct UnknownVtbl {
    HRESULT (*QueryInterface)(Unknown *, const GUID *, void **);
    uint32_t (*AddRef)(Unknown *);
    uint32_t (*Release)(Unknown *);
} UnknownVtbl;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)
#define DISP_E_MEMBERNOTFOUND ((HRESULT)0x80020003)

static const GUID CLSID_FormMain3D = {0x06675A69, 0x8D60, 0x4B5B, {0x86, 0xEE, 0x4B, 0x85, 0xFA, 0xA8, 0xD6, 0x2B}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IDispatch = {0x00020400, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IActiveFormX = {0x1E57969E, 0xB674, 0x4478, {0xB0, 0xE6, 0x89, 0xB9, 0x6D, 0x96, 0xEB, 0xB7}};
static const GUID IID_IActiveFormXEvents = {0x90983646, 0xCA7A, 0x4048, {0x8F, 0x3E, 0xED, 0x42, 0x8C, 0x34, 0x37, 0xCA}};
static const GUID IID_IConnectionPointContainer = {0xB196B284, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};
static const GUID IID_IConnectionPoint = {0xB196B286, 0xBAB4, 0x101A, {0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07}};

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

/* ---- The connection point for IActiveFormXEvents: advised sinks by cookie. ---- */

typedef struct Sink { uint32_t cookie; Unknown *unk; struct Sink *next; } Sink;
typedef struct ConnectionPoint {
    const void *vtbl;
    uint32_t refs, next_cookie;
    Sink *sinks;
} ConnectionPoint;

static HRESULT cp_QueryInterface(ConnectionPoint *cp, const GUID *iid, void **out)
{
    if (!same(iid, &IID_IUnknown) && !same(iid, &IID_IConnectionPoint)) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    *out = cp;
    cp->refs++;
    return S_OK;
}

static uint32_t cp_AddRef(ConnectionPoint *cp) { return ++cp->refs; }

static uint32_t cp_Release(ConnectionPoint *cp)
{
    uint32_t refs = --cp->refs;
    if (refs == 0) {
        while (cp->sinks) {
            Sink *s = cp->sinks;
            cp->sinks = s->next;
            s->unk->vtbl->Release(s->unk);
            free(s);
        }
        free(cp);
    }
    return refs;
}

static HRESULT not_implemented(void) { return E_NOTIMPL; }

static HRESULT cp_Advise(ConnectionPoint *cp, Unknown *sink, uint32_t *cookie)
{
    Sink *s = malloc(sizeof *s);
    sink->vtbl->AddRef(sink);
    s->unk = sink;
    s->cookie = *cookie = ++cp->next_cookie;
    s->next = cp->sinks;
    cp->sinks = s;
    return S_OK;
}

static HRESULT cp_Unadvise(ConnectionPoint *cp, uint32_t cookie)
{
    for (Sink **p = &cp->sinks; *p; p = &(*p)->next) {
        if ((*p)->cookie == cookie) {
            Sink *s = *p;
            *p = s->next;
            s->unk->vtbl->Release(s->unk);
            free(s);
            return S_OK;
        }
    }
    return CONNECT_E_NOCONNECTION;
}

/* IConnectionPoint: GetConnectionInterface, GetConnectionPointContainer and EnumConnections
   are not called through the interop assembly. */
static const void *cp_vtbl[] = {
    cp_QueryInterface, cp_AddRef, cp_Release,
    not_implemented, not_implemented, cp_Advise, cp_Unadvise, not_implemented,
};

/* ---- The viewer: one dual IActiveFormX vtable and an IConnectionPointContainer. ---- */

typedef struct Viewer {
    const void *vtbl;     /* IUnknown, IDispatch, IActiveFormX */
    const void *cpc_vtbl; /* IConnectionPointContainer */
    uint32_t refs;
    Unknown *font;
    WCHAR *cxdata, *partsdata;
    int32_t movetype;
    int closed;
    ConnectionPoint *cp;
} Viewer;

static Viewer *newest;

static Viewer *from_cpc(void *cpc) { return (Viewer *)((char *)cpc - offsetof(Viewer, cpc_vtbl)); }

static HRESULT viewer_QueryInterface(Viewer *v, const GUID *iid, void **out)
{
    if (same(iid, &IID_IUnknown) || same(iid, &IID_IDispatch) || same(iid, &IID_IActiveFormX))
        *out = v;
    else if (same(iid, &IID_IConnectionPointContainer))
        *out = &v->cpc_vtbl;
    else {
        *out = NULL;
        return E_NOINTERFACE;
    }
    v->refs++;
    return S_OK;
}

static uint32_t viewer_AddRef(Viewer *v) { return ++v->refs; }

static uint32_t viewer_Release(Viewer *v)
{
    uint32_t refs = --v->refs;
    if (refs == 0) {
        if (v->font)
            v->font->vtbl->Release(v->font);
        cp_Release(v->cp);
        free(v->cxdata);
        free(v->partsdata);
        if (newest == v)
            newest = NULL;
        free(v);
    }
    return refs;
}

/* Keeps a caller's font: AddRef the new one, Release the old one. */
static void keep_font(Viewer *v, Unknown *font)
{
    if (font)
        font->vtbl->AddRef(font);
    if (v->font)
        v->font->vtbl->Release(v->font);
    v->font = font;
}

static HRESULT viewer_get_Font(Viewer *v, Unknown **font)
{
    if (v->font)
        v->font->vtbl->AddRef(v->font);
    *font = v->font;
    return S_OK;
}

static HRESULT viewer_let_Font(Viewer *v, Unknown *font)
{
    keep_font(v, font);
    return S_OK;
}

static HRESULT viewer_set_Font(Viewer *v, Unknown **font)
{
    keep_font(v, *font);
    return S_OK;
}

/* A BSTR carries its byte length in the four bytes before the text. */
static WCHAR *copy_bstr(const WCHAR *bstr)
{
    uint32_t n = bstr ? ((const uint32_t *)bstr)[-1] / 2 : 0;
    WCHAR *copy = malloc((n + 1) * sizeof(WCHAR));
    if (n)
        memcpy(copy, bstr, n * sizeof(WCHAR));
    copy[n] = 0;
    return copy;
}

/* The stand-in's screen: one line per call, its text as UTF-8 with line breaks escaped. */
static void print_text(const char *call, const WCHAR *s)
{
    printf("[viewer] %s: \"", call);
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c == '\n')
            fputs("\\n", stdout);
        else if (c == '\r')
            fputs("\\r", stdout);
        else if (c < 0x80)
            putchar((int)c);
        else if (c < 0x800)
            printf("%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else if (c < 0x10000)
            printf("%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
        else
            printf("%c%c%c%c", 0xF0 | c >> 18, 0x80 | (c >> 12 & 0x3F), 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
    }
    puts("\"");
    fflush(stdout);
}

static HRESULT viewer_setCxdata(Viewer *v, const WCHAR *cxdata)
{
    free(v->cxdata);
    v->cxdata = copy_bstr(cxdata);
    print_text("setCxdata", v->cxdata);
    return S_OK;
}

static HRESULT viewer_close3D(Viewer *v)
{
    v->closed = 1;
    puts("[viewer] close3D");
    fflush(stdout);
    return S_OK;
}

static HRESULT viewer_moveView(Viewer *v, int32_t movetype)
{
    v->movetype = movetype;
    printf("[viewer] moveView: %d\n", movetype);
    fflush(stdout);
    return S_OK;
}

static HRESULT viewer_setPartsdata(Viewer *v, const WCHAR *partsdata)
{
    free(v->partsdata);
    v->partsdata = copy_bstr(partsdata);
    print_text("setPartsdata", v->partsdata);
    return S_OK;
}

/* IActiveFormX in its declared order, after IUnknown and IDispatch (not implemented). */
static const void *viewer_vtbl[] = {
    viewer_QueryInterface, viewer_AddRef, viewer_Release,
    not_implemented, not_implemented, not_implemented, not_implemented,
    viewer_get_Font, viewer_let_Font, viewer_set_Font,
    viewer_setCxdata, viewer_close3D, viewer_moveView, viewer_setPartsdata,
};

static HRESULT cpc_QueryInterface(void *cpc, const GUID *iid, void **out)
{
    return viewer_QueryInterface(from_cpc(cpc), iid, out);
}

static uint32_t cpc_AddRef(void *cpc) { return viewer_AddRef(from_cpc(cpc)); }

static uint32_t cpc_Release(void *cpc) { return viewer_Release(from_cpc(cpc)); }

static HRESULT cpc_FindConnectionPoint(void *cpc, const GUID *iid, ConnectionPoint **out)
{
    if (!same(iid, &IID_IActiveFormXEvents)) {
        *out = NULL;
        return CONNECT_E_NOCONNECTION;
    }
    *out = from_cpc(cpc)->cp;
    cp_AddRef(*out);
    return S_OK;
}

/* EnumConnectionPoints is not called through the interop assembly. */
static const void *cpc_vtbl[] = {
    cpc_QueryInterface, cpc_AddRef, cpc_Release, not_implemented, cpc_FindConnectionPoint,
};

HRESULT CoCreateInstance(const GUID *clsid, Unknown *outer, uint32_t context, const GUID *iid, void **out)
{
    (void)outer;
    (void)context;
    *out = NULL;
    if (!same(clsid, &CLSID_FormMain3D))
        return REGDB_E_CLASSNOTREG;
    Viewer *v = calloc(1, sizeof *v);
    v->vtbl = viewer_vtbl;
    v->cpc_vtbl = cpc_vtbl;
    v->cp = calloc(1, sizeof *v->cp);
    v->cp->vtbl = cp_vtbl;
    v->cp->refs = 1;
    HRESULT hr = viewer_QueryInterface(v, iid, out);
    if (hr != S_OK) {
        v->refs = 1;
        viewer_Release(v);
        return hr;
    }
    newest = v;
    return S_OK;
}

/* ---- Raising events on the newest viewer's sinks, as the control does when it is used. ---- */

/* DispIds of IActiveFormXEvents, in the interface's declared order. */
static const int event_dispids[] = {1, 2, 3, 5, 6, 7, 11, 16, 8};

/* Calls the event with this DispId on every advised sink through its IActiveFormXEvents vtable
   (slot 7 + the event's position); Mono's sinks do not implement IDispatch::Invoke. key is
   passed by reference to OnKeyPress (11) and holds afterwards what the handlers left in it. */
HRESULT stub_raise_event(int32_t dispid, int16_t *key)
{
    int pos = 0;
    while (pos < 9 && event_dispids[pos] != dispid)
        pos++;
    if (pos == 9)
        return DISP_E_MEMBERNOTFOUND;
    if (!newest)
        return S_OK;
    for (Sink *s = newest->cp->sinks; s; s = s->next) {
        Unknown *events;
        HRESULT hr = s->unk->vtbl->QueryInterface(s->unk, &IID_IActiveFormXEvents, (void **)&events);
        if (hr != S_OK)
            return hr;
        void *const *vtbl = (void *const *)events->vtbl;
        if (dispid == 11)
            ((void (*)(Unknown *, int16_t *))vtbl[7 + pos])(events, key);
        else
            ((void (*)(Unknown *))vtbl[7 + pos])(events);
        events->vtbl->Release(events);
    }
    return S_OK;
}

/* ---- For the tests: what the newest viewer holds. ---- */

const WCHAR *stub_cxdata(void) { return newest ? newest->cxdata : NULL; }

const WCHAR *stub_partsdata(void) { return newest ? newest->partsdata : NULL; }

int32_t stub_movetype(void) { return newest ? newest->movetype : 0; }

int32_t stub_closed(void) { return newest ? newest->closed : 0; }

int32_t stub_sink_count(void)
{
    int32_t n = 0;
    for (Sink *s = newest ? newest->cp->sinks : NULL; s; s = s->next)
        n++;
    return n;
}
