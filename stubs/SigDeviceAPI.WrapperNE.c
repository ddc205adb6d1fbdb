/* Stand-in for the native signature-pad driver SigDeviceAPI.WrapperNE.dll and the one virtual pad behind it.
 * Not the real driver: built by stubs/Makefile for tests and the example; design in the project's STANDIN notes. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <png.h>
#include <openssl/evp.h>
#include <openssl/pem.h>
#include <openssl/pkcs12.h>
#include <openssl/rand.h>
#include <openssl/rsa.h>
#include <openssl/x509.h>

typedef struct { int w, h; unsigned px[]; } BM;                   /* bitmap handle */
typedef struct { int mode, idx, kind, color, enabled, visible; } Btn;
typedef struct { char *name; int n; unsigned char *d; } File;

static struct {
    int err, sel, net, port, lang, rot, bright, admin, mode, pre, fin, aes, rsa, r[4], scroll[4], align, resize;
    int finished, timeout, np, nf, pages, tiles, page, nebio;
    char addr[256], *text, *xml;
    void *win, *runtime;
    int (*pt)[2];
    double lw;
    unsigned lc, bgc;
    BM *bg, *doc, *promo[10][2];
    Btn btn[5][3], per[5][3];
    File *f;
    unsigned char prehash[32], aeskey[32], sig[512], *ebio;
    size_t slen;
    long long rtc;
    EVP_PKEY *key, *rt, *swk;
    X509 *cert, *swc;
} P = { .bright = 50, .lw = 1.0, .lc = 0xFF000000, .bgc = 0xFFFFFFFF };

static void **T; static int NT;                                 /* tracked blocks */
static int E(int c) { return P.err = c; }
static void *Z(int c) { P.err = c; return 0; }
#define PAD if (!P.sel) return E(-2)
#define PADZ if (!P.sel) return Z(-2)
#define SW(a, b) (P.rot ? (b) : (a))

static void *al(size_t n) { void *p = calloc(1, n + 1); T = realloc(T, (NT + 1) * sizeof *T); return T[NT++] = p; }
static void *M(const void *d, int n) { return memcpy(al(n), d, n); }
static char *S(const char *s) { return M(s, strlen(s) + 1); }
static void *R(const void *d, int n) { int *r = al(n + 4); *r = n; memcpy(r + 1, d, n); return r; }
static void *der(unsigned char *d, int n) { void *r = R(d, n); OPENSSL_free(d); return r; }
static void **list(int n, int sz)
{
    sz = (sz + 7) & ~7;
    void **l = al((n + 1) * sizeof(void *) + n * sz);
    for (int i = 0; i < n; i++) l[i] = (char *)(l + n + 1) + i * sz;
    return l;
}

int Free(void *p)
{
    for (int i = 0; i < NT; i++) if (T[i] == p) { free(p); T[i] = T[--NT]; return 0; }
    return E(-4);
}
int FreeAll(void) { int n = NT; while (NT) free(T[--NT]); return n; }
int GetLastSigError(void) { return P.err; }

__attribute__((constructor)) static void init(void)
{
    for (int m = 0; m < 5; m++) for (int i = 0; i < 3; i++) P.per[m][i] = (Btn){ m, i, i + 1, (int)0xFF808080, 1, 1 };
    memcpy(P.btn, P.per, sizeof P.btn);
}

/* files and images */
static unsigned char *rd(const char *f, int *n)
{
    FILE *p = f ? fopen(f, "rb") : 0;
    if (!p) return 0;
    fseek(p, 0, SEEK_END); *n = ftell(p); rewind(p);
    unsigned char *d = malloc(*n + 1);
    d[fread(d, 1, *n, p)] = 0;
    fclose(p);
    return d;
}
static int wr(const char *f, const void *d, int n)
{
    FILE *p = f ? fopen(f, "wb") : 0;
    if (!p) return E(-4);
    fwrite(d, 1, n, p); fclose(p);
    return 0;
}
static png_image pim(int w, int h) { png_image i = { .version = PNG_IMAGE_VERSION, .width = w, .height = h, .format = PNG_FORMAT_BGRA }; return i; }
static BM *ld(const char *f)
{
    png_image i = pim(0, 0);
    if (!f || !png_image_begin_read_from_file(&i, f)) return 0;
    i.format = PNG_FORMAT_BGRA;
    BM *b = malloc(8 + PNG_IMAGE_SIZE(i));
    b->w = i.width; b->h = i.height;
    if (!png_image_finish_read(&i, 0, b->px, 0, 0)) { free(b); return 0; }
    return b;
}
static int pngw(BM *b, const char *f) { png_image i = pim(b->w, b->h); return f && png_image_write_to_file(&i, f, 0, b->px, 0, 0) ? 0 : E(-4); }
static BM *bdup(BM *b) { return b ? memcpy(malloc(8 + 4 * b->w * b->h), b, 8 + 4 * b->w * b->h) : 0; }
static int keep(BM **slot, BM *b, int e) { if (!b) return E(e); free(*slot); *slot = b; return 0; }
static void clear(void) { free(P.text); free(P.bg); free(P.doc); P.text = 0; P.bg = P.doc = 0; }
static int used(void)
{
    int u = 0;
    for (int i = 0; i < P.nf; i++) u += P.f[i].n;
    for (int i = 0; i < 20; i++) if (P.promo[i / 2][i % 2]) u += 4 * P.promo[i / 2][i % 2]->w * P.promo[i / 2][i % 2]->h;
    return u;
}

/* diagnostics and runtime */
void preload_runtime(void) { }
void reuse_runtime(void *p) { P.runtime = p; }
int Subtract(int a, int b) { return a - b; }
void *GetHello(void) { return S("Hello from the stand-in signature pad driver"); }
void *Echo(const char *t) { return t ? S(t) : Z(-3); }

/* discovery and selection */
static const char *id(void)
{
    static char b[300];
    if (!P.net) return "USB:VP000001";
    snprintf(b, sizeof b, "TCP:%s:%d", P.addr, P.port);
    return b;
}
static int match(int f) { return !f || f & (P.net ? 2 : 1); }
void *EnumerateDevicesFilter(int f) { return S(match(f) ? id() : ""); }
void *EnumerateDevices(void) { return EnumerateDevicesFilter(0); }
void *DeviceSearch(int f) { return match(f) ? S(id()) : Z(-4); }
int CheckConnectedDevice(const char *d) { return d && !strcmp(d, id()); }
int SetDevice(const char *d) { P.sel = CheckConnectedDevice(d); return P.sel ? 0 : E(-2); }
int SetCommunicationType(int t, const char *a, int port)
{
    if (t < 0 || t > 1 || (t && !a)) return E(-3);
    P.net = t; P.port = port;
    if (t) snprintf(P.addr, sizeof P.addr, "%s", a);
    return 0;
}
int SetLanguage(int n) { PAD; if (n < 0 || n > 2) return E(-3); P.lang = n; return 0; }
int SetLanguageFromString(const char *c)
{
    const char *l[] = { "en", "de", "fr" };
    for (int i = 0; i < 3; i++) if (c && !strcmp(c, l[i])) return SetLanguage(i);
    PAD;
    return E(-3);
}

/* device information */
static EVP_PKEY *padkey(void)
{
    if (P.key) return P.key;
    X509 *c = P.cert = X509_new();
    P.key = EVP_RSA_gen(2048);
    ASN1_INTEGER_set(X509_get_serialNumber(c), 1);
    X509_gmtime_adj(X509_getm_notBefore(c), 0);
    X509_gmtime_adj(X509_getm_notAfter(c), 315360000L);
    X509_set_pubkey(c, P.key);
    X509_NAME *n = X509_get_subject_name(c);
    X509_NAME_add_entry_by_txt(n, "CN", MBSTRING_UTF8, (const unsigned char *)"Virtual signature pad VP000001", -1, -1, 0);
    X509_set_issuer_name(c, n);
    X509_sign(c, P.key, EVP_sha256());
    return P.key;
}
int GetDeviceDisplayWidth(void) { PAD; return SW(640, 480); }
int GetDeviceDisplayHeight(void) { PAD; return SW(480, 640); }
double GetDeviceDisplayWidthInMillimeters(void) { PAD; return SW(128.0, 96.0); }
double GetDeviceDisplayHeightInMillimeters(void) { PAD; return SW(96.0, 128.0); }
int GetDeviceDisplayWidthSansButtonBar(void) { PAD; return SW(640, 440); }
int GetDeviceDisplayHeightSansButtonBar(void) { PAD; return SW(440, 640); }
int GetDeviceFreeRamSize(void) { PAD; return (1 << 20) - used(); }
int GetDeviceTouchWidth(void) { PAD; return SW(2560, 1920); }
int GetDeviceTouchHeight(void) { PAD; return SW(1920, 2560); }
void *GetDeviceSerialNumber(void) { PADZ; return S("VP000001"); }
int GetDeviceVendorId(void) { PAD; return 1; }
int GetDeviceProductId(void) { PAD; return 1; }
void *GetDeviceProductName(void) { PADZ; return S("Virtual signature pad"); }
void *GetDeviceVendorName(void) { PADZ; return S("stand-in"); }
void *GetDeviceFirmwareVersion(void) { PADZ; return S("1.0.0"); }
int GetDevicePadOpenState(void) { PAD; return 1; }
void *GetDeviceCryptoIdInfo(void)
{
    PADZ;
    unsigned char *d = 0, h[32];
    char x[65];
    int n = i2d_PUBKEY(padkey(), &d);
    EVP_Digest(d, n, h, 0, EVP_sha256(), 0);
    OPENSSL_free(d);
    for (int i = 0; i < 32; i++) sprintf(x + 2 * i, "%02x", h[i]);
    return S(x);
}
void *GetDeviceFeatures(void) { PADZ; int f[15] = { 0, 1, 1, 0, 0, 0, 1, 1, 1, 0, 1, 1, 1, 1, 0 }; return M(f, sizeof f); }
void *GetDeviceState(void)
{
    PADZ;
    int s[17] = { 1, !P.admin, P.admin, P.pre, P.fin, P.aes, P.mode, P.rot, P.rsa, 0, 0, 0, P.bright, 1 };
    return M(s, sizeof s);
}
void *GetDeviceDisplaySize(void) { PADZ; int s[2] = { SW(640, 480), SW(480, 640) }; return M(s, sizeof s); }
void *GetDeviceDisplaySizeSansBar(void) { PADZ; int s[2] = { SW(640, 440), SW(440, 640) }; return M(s, sizeof s); }
void *GetDevicePixelSize(void) { PADZ; double s[2] = { 0.2, 0.2 }; return M(s, sizeof s); }
int SetDeviceDisplayOrientation(int o) { PAD; if (o < 0 || o > 1) return E(-3); P.rot = o; return 0; }
int SetDeviceBrightness(int b) { PAD; if (b < 0 || b > 100) return E(-3); P.bright = b; return 0; }

/* maintenance */
int ResetDevice(void)
{
    PAD;
    P.mode = P.np = P.pre = P.fin = P.aes = P.rsa = 0;
    P.slen = 0;
    clear();
    memcpy(P.btn, P.per, sizeof P.btn);
    free(P.ebio); P.ebio = 0;
    EVP_PKEY_free(P.rt); P.rt = 0;
    return 0;
}
int CalibrateSensor(void) { PAD; return 0; }
int ClearLcd(void) { PAD; clear(); return 0; }
int SetCustomerLogoMode(void) { PAD; P.mode = 2; return 0; }
int SetAdminKeyToUnlockDevice(const char *k) { PAD; if (!k || !*k) return E(-3); P.admin = 1; return 0; }

/* signature capture and images */
int SetSignatureRectangle(int l, int t, int w, int h)
{
    PAD;
    if (l < 0 || t < 0 || w <= 0 || h <= 0 || l + w > SW(640, 440) || t + h > SW(440, 640)) return E(-3);
    P.r[0] = l; P.r[1] = t; P.r[2] = w; P.r[3] = h;
    return 0;
}
int SetSignatureRectangleWindow(int l, int t, int w, int h, void *win)
{
    int r = SetSignatureRectangle(l, t, w, h);
    if (!r) P.win = win;
    return r;
}
int SetSignatureRectangleAndScrolling(int l, int t, int w, int h, int col, int row, int opt, int cor)
{
    int r = SetSignatureRectangle(l, t, w, h);
    if (!r) { P.scroll[0] = col; P.scroll[1] = row; P.scroll[2] = opt; P.scroll[3] = cor; }
    return r;
}
int SetSignText(const char *t, int size) { PAD; if (!t || size <= 0) return E(-3); free(P.text); P.text = strdup(t); return 0; }
int SetSignBackground(BM *b) { PAD; return keep(&P.bg, bdup(b), -3); }
int SetSignBackgroundFromPath(const char *f) { PAD; return keep(&P.bg, ld(f), -4); }
static void add(int x, int y) { P.pt = realloc(P.pt, (P.np + 1) * sizeof *P.pt); P.pt[P.np][0] = x; P.pt[P.np++][1] = y; }
int StartSignatureMode(int mode)
{
    PAD;
    char l[64], *pen = getenv("SIGPAD_PEN");
    FILE *f = pen ? fopen(pen, "r") : 0;
    int x, y, up = 0;
    P.mode = 1; P.np = 0;
    while (f && fgets(l, sizeof l, f))
        if (sscanf(l, "%d %d", &x, &y) == 2) { if (up && P.np) add(-1, -1); add(x, y); up = 0; }
        else up = 1;
    if (f) fclose(f);
    return 0;
}
int StopSignatureCapture(void) { PAD; if (P.mode != 1) return E(-5); P.mode = 0; return 0; }
int SetSignFinishedIsEnabled(int e) { PAD; P.finished = e; return 0; }
int GetSignFinishedIsEnabled(void) { PAD; return P.finished; }
int SetSignFinishedMillisecondsTimeout(int ms) { PAD; if (ms < 0) return E(-3); P.timeout = ms; return 0; }
int GetSignFinishedMillisecondsTimeout(void) { PAD; return P.timeout; }
static BM *draw(int w, int h)
{
    if (w <= 0 || h <= 0) return Z(-3);
    if (!P.np) return Z(-5);
    BM *b = malloc(8 + 4 * w * h);
    int rl = P.r[0], rt = P.r[1], rw = P.r[2] ? P.r[2] : SW(640, 440), rh = P.r[2] ? P.r[3] : SW(440, 640);
    double r = P.lw / 2;
    b->w = w; b->h = h;
    for (int i = 0; i < w * h; i++) b->px[i] = P.bgc;
    for (int i = 0; i < P.np; i++) {
        if (P.pt[i][0] < 0) continue;
        int j = i && P.pt[i - 1][0] >= 0 ? i - 1 : i;
        double x0 = (P.pt[j][0] - rl) * (double)w / rw, y0 = (P.pt[j][1] - rt) * (double)h / rh;
        double x1 = (P.pt[i][0] - rl) * (double)w / rw, y1 = (P.pt[i][1] - rt) * (double)h / rh;
        int n = (int)(fabs(x1 - x0) + fabs(y1 - y0)) + 1;
        for (int s = 0; s <= n; s++) {
            double x = x0 + (x1 - x0) * s / n, y = y0 + (y1 - y0) * s / n;
            for (int v = (int)(y - r); v <= y + r; v++)
                for (int u = (int)(x - r); u <= x + r; u++)
                    if (u >= 0 && v >= 0 && u < w && v < h) b->px[v * w + u] = P.lc;
        }
    }
    return b;
}
void *GetSignatureImageAsHBitmap(int w, int h) { PADZ; return draw(w, h); }
void *GetSignatureImageAsPng(int w, int h)
{
    PADZ;
    BM *b = draw(w, h);
    if (!b) return 0;
    png_image i = pim(w, h);
    png_alloc_size_t n = 0;
    png_image_write_to_memory(&i, 0, &n, 0, b->px, 0, 0);
    int *r = al(n + 4);
    png_image_write_to_memory(&i, r + 1, &n, 0, b->px, 0, 0);
    *r = n;
    free(b);
    return r;
}
int SetSignatureImageAlignment(int a) { PAD; P.align = a; return 0; }
int GetSignatureImageAlignment(void) { PAD; return P.align; }
int SetSignatureImageResizeOption(int o) { PAD; P.resize = o; return 0; }
int GetSignatureImageResizeOption(void) { PAD; return P.resize; }
int SetSignatureImageLineWidth(double w) { PAD; if (w <= 0) return E(-3); P.lw = w; return 0; }
double GetSignatureImageLineWidth(void) { PAD; return P.lw; }
int SetSignatureImageLineColor(unsigned c) { PAD; P.lc = c; return 0; }
unsigned GetSignatureImageLineColor(void) { PAD; return P.lc; }
int SetSignatureImageBackgroundColor(unsigned c) { PAD; P.bgc = c; return 0; }
unsigned GetSignatureImageBackgroundColor(void) { PAD; return P.bgc; }
int ConvertImageToSoi(const char *png, const char *soi)
{
    BM *b = ld(png);
    if (!b) return E(-4);
    FILE *p = soi ? fopen(soi, "wb") : 0;
    if (p) { fwrite("SOI1", 1, 4, p); fwrite(b, 1, 8 + 4 * b->w * b->h, p); fclose(p); }
    free(b);
    return p ? 0 : E(-4);
}
int ConvertSoiToImage(const char *soi, const char *png)
{
    int n;
    unsigned char *d = rd(soi, &n);
    if (!d) return E(-4);
    BM *b = (BM *)(d + 4);
    int r = n < 12 || memcmp(d, "SOI1", 4) || n - 12 < 4LL * b->w * b->h ? E(-4) : pngw(b, png);
    free(d);
    return r;
}

/* document hashes, keys and certificates */
static EVP_PKEY *pemkey(const char *f)
{
    FILE *p = f ? fopen(f, "r") : 0;
    if (!p) return Z(-4);
    EVP_PKEY *k = PEM_read_PrivateKey(p, 0, 0, "");
    fclose(p);
    return k ? k : Z(-3);
}
static void *oaep(EVP_PKEY *k, int enc, const unsigned char *in, size_t n)
{
    unsigned char o[1024];
    size_t m = sizeof o;
    EVP_PKEY_CTX *c = EVP_PKEY_CTX_new(k, 0);
    int ok = (enc ? EVP_PKEY_encrypt_init(c) : EVP_PKEY_decrypt_init(c)) > 0
        && EVP_PKEY_CTX_set_rsa_padding(c, RSA_PKCS1_OAEP_PADDING) > 0
        && (enc ? EVP_PKEY_encrypt(c, o, &m, in, n) : EVP_PKEY_decrypt(c, o, &m, in, n)) > 0;
    EVP_PKEY_CTX_free(c);
    return ok ? R(o, m) : Z(-3);
}
static int aes(int enc, const unsigned char *key, const unsigned char *iv, const unsigned char *in, int n, unsigned char *out)
{
    EVP_CIPHER_CTX *c = EVP_CIPHER_CTX_new();
    int a = 0, b = 0, ok = EVP_CipherInit_ex(c, EVP_aes_256_cbc(), 0, key, iv, enc)
        && EVP_CipherUpdate(c, out, &a, in, n) && EVP_CipherFinal_ex(c, out + a, &b);
    EVP_CIPHER_CTX_free(c);
    return ok ? a + b : -1;
}
static void sw(EVP_PKEY *k, X509 *c) { EVP_PKEY_free(P.swk); X509_free(P.swc); P.swk = k; P.swc = c; }
int SetKeyForRealTimeDecryptionFromPemPath(const char *f)
{
    PAD;
    EVP_PKEY *k = pemkey(f);
    if (!k) return P.err;
    EVP_PKEY_free(P.rt); P.rt = k;                                /* only its public half is used */
    return 0;
}
int SetPreliminaryDocumentHash32(const unsigned char *h)
{
    PAD;
    if (!h) return E(-3);
    memcpy(P.prehash, h, 32);
    RAND_bytes(P.aeskey, 32);
    P.pre = P.aes = 1;
    return 0;
}
void *GetEncryptedAesKey(void)
{
    PADZ;
    if (!P.rt || !P.pre) return Z(-5);
    unsigned char m[64];
    memcpy(m, P.aeskey, 32); memcpy(m + 32, P.prehash, 32);
    return oaep(P.rt, 1, m, 64);
}
void *DecryptAesKeyWithPemPath(const int *enc, const unsigned char *h, const char *pem)
{
    if (!enc || !h) return Z(-3);
    EVP_PKEY *k = pemkey(pem);
    if (!k) return 0;
    int *r = oaep(k, 0, (const unsigned char *)(enc + 1), *enc);
    EVP_PKEY_free(k);
    if (r && (*r != 64 || memcmp((char *)(r + 1) + 32, h, 32))) { Free(r); return Z(-3); }
    if (r) *r = 32;
    return r;
}
int SetFinalDocumentHash32(const unsigned char *h, int swSign)
{
    PAD;
    if (!h) return E(-3);
    EVP_PKEY *k = swSign ? P.swk : padkey();
    if (!k) return E(-5);
    EVP_PKEY_CTX *c = EVP_PKEY_CTX_new(k, 0);
    P.slen = sizeof P.sig;
    int ok = EVP_PKEY_sign_init(c) > 0 && EVP_PKEY_CTX_set_rsa_padding(c, RSA_PKCS1_PADDING) > 0
        && EVP_PKEY_CTX_set_signature_md(c, EVP_sha256()) > 0 && EVP_PKEY_sign(c, P.sig, &P.slen, h, 32) > 0;
    EVP_PKEY_CTX_free(c);
    if (!ok) { P.slen = 0; return E(-3); }
    P.fin = P.rsa = 1;
    P.rtc = time(0);
    return 0;
}
void *GetSignedDocumentHash(void) { PADZ; return P.slen ? R(P.sig, P.slen) : Z(-5); }
void *GetSignatureCertificate(int swSign)
{
    PADZ;
    X509 *c = swSign ? P.swc : (padkey(), P.cert);
    unsigned char *d = 0;
    if (!c) return Z(-5);
    int n = i2d_X509(c, &d);
    return der(d, n);
}
int SetSignCertFromStore(const char *name) { PAD; return E(-4); }
int SetSignCertFromPkcs12Path(const char *f, const char *pw)
{
    PAD;
    FILE *p = f ? fopen(f, "rb") : 0;
    if (!p) return E(-4);
    PKCS12 *q = d2i_PKCS12_fp(p, 0);
    EVP_PKEY *k = 0;
    X509 *c = 0;
    fclose(p);
    int ok = q && PKCS12_parse(q, pw, &k, &c, 0) && k && c;
    PKCS12_free(q);
    if (!ok) { EVP_PKEY_free(k); X509_free(c); return E(-3); }
    sw(k, c);
    return 0;
}
int SetSignKeyFromPemPath(const char *f)
{
    PAD;
    EVP_PKEY *k = pemkey(f);
    if (!k) return P.err;
    sw(k, 0);
    return 0;
}
int SetSignCertToDefault(void) { PAD; sw(0, 0); return 0; }
void *GetBioData(int format)
{
    PADZ;
    if (format < 0 || format > 1) return Z(-3);
    char *t = malloc(P.np * 24 + 1), *e = t;
    *t = 0;
    for (int i = 0; i < P.np; i++) e += P.pt[i][0] < 0 ? sprintf(e, "\n") : sprintf(e, "%d %d\n", P.pt[i][0], P.pt[i][1]);
    int n = e - t;
    void *r = 0;
    if (!format) r = R(t, n);
    else if (!P.aes) Z(-5);
    else {
        free(P.ebio);
        P.ebio = malloc(n + 48);
        RAND_bytes(P.ebio, 16);
        P.nebio = 16 + aes(1, P.aeskey, P.ebio, (unsigned char *)t, n, P.ebio + 16);
        r = R(P.ebio, P.nebio);
    }
    free(t);
    return r;
}
void *DecryptBioText32(const char *pem, const int *key)
{
    if (!key || *key != 32) return Z(-3);
    EVP_PKEY *k = pemkey(pem);
    if (!k) return 0;
    int same = P.rt && EVP_PKEY_eq(k, P.rt) == 1;
    EVP_PKEY_free(k);
    if (!same) return Z(-3);
    if (!P.ebio) return Z(-5);
    char *t = al(P.nebio);
    int n = aes(0, (const unsigned char *)(key + 1), P.ebio, P.ebio + 16, P.nebio - 16, (unsigned char *)t);
    if (n < 0) { Free(t); return Z(-3); }
    t[n] = 0;
    return t;
}
void *GetSignatureNotaryInfo(void)
{
    PADZ;
    char b[256];
    padkey();
    return S(X509_NAME_oneline(X509_get_subject_name(P.cert), b, sizeof b));
}
void *GetSignaturePublicNotaryKey(void)
{
    PADZ;
    unsigned char *d = 0;
    int n = i2d_PUBKEY(padkey(), &d);
    return der(d, n);
}
long long GetSignatureRtcTime(void) { PAD; return P.rtc; }
int SetDriverXmlCertificateFromPath(const char *f)
{
    int n;
    char *t = (char *)rd(f, &n);
    if (!t) return E(-4);
    free(P.xml); P.xml = t;
    return 0;
}
int SetDriverXmlCertificate(const char *f) { return SetDriverXmlCertificateFromPath(f); }
void *GetDriverXmlCertificate(void) { return P.xml ? S(P.xml) : Z(-5); }
int SetDriverLicenseString(const char *license) { return E(-1); }   /* no valid licence here, and none can be made */

/* pad files */
static int fidx(const char *name) { for (int i = 0; name && i < P.nf; i++) if (!strcmp(P.f[i].name, name)) return i; return -1; }
static int fdel(int i)
{
    if (i < 0) return E(-4);
    free(P.f[i].name); free(P.f[i].d);
    P.f[i] = P.f[--P.nf];
    return 0;
}
int CopyFileToDevice(const char *host, const char *name)
{
    PAD;
    int n, i = fidx(name);
    if (!name || !*name) return E(-3);
    unsigned char *d = rd(host, &n);
    if (!d) return E(-4);
    if (n > (1 << 20) - used() + (i < 0 ? 0 : P.f[i].n)) { free(d); return E(-3); }
    if (i < 0) { P.f = realloc(P.f, ++P.nf * sizeof *P.f); i = P.nf - 1; P.f[i].name = strdup(name); }
    else free(P.f[i].d);
    P.f[i].d = d; P.f[i].n = n;
    return 0;
}
int CopyFileFromDevice(const char *name, const char *host) { PAD; int i = fidx(name); return i < 0 ? E(-4) : wr(host, P.f[i].d, P.f[i].n); }
int RenameFileOnDevice(const char *from, const char *to)
{
    PAD;
    int i = fidx(from);
    if (i < 0) return E(-4);
    if (!to || !*to || fidx(to) >= 0) return E(-3);
    free(P.f[i].name); P.f[i].name = strdup(to);
    return 0;
}
int DeleteFileWithName(const char *name) { PAD; return fdel(fidx(name)); }
void *GetFileInfos(void)
{
    PADZ;
    int m = 0;
    for (int i = 0; i < P.nf; i++) if ((int)strlen(P.f[i].name) > m) m = strlen(P.f[i].name);
    void **l = list(P.nf, 4 + m + 1);
    for (int i = 0; i < P.nf; i++) { *(int *)l[i] = P.f[i].n; strcpy((char *)l[i] + 4, P.f[i].name); }
    return l;
}
void *GetFileInfoName(void *e) { return e ? (char *)e + 4 : Z(-3); }
int GetFileInfoSize(void *e) { return e ? *(int *)e : E(-3); }
int DeleteFile(void *e) { PAD; return e ? fdel(fidx((char *)e + 4)) : E(-3); }

/* buttons */
void *GetButtonConfigsInMode(int mode)
{
    PADZ;
    if (mode < 0 || mode > 4) return Z(-3);
    void **l = list(3, sizeof(Btn));
    for (int i = 0; i < 3; i++) *(Btn *)l[i] = P.btn[mode][i];
    return l;
}
void *GetButtonConfigs(void) { return GetButtonConfigsInMode(P.mode); }
int GetButtonConfigKind(Btn *b) { return b ? b->kind : E(-3); }
int GetButtonConfigColor(Btn *b) { return b ? b->color : E(-3); }
int SetButtonConfigColor(Btn *b, int c) { if (!b) return E(-3); b->color = c; return 0; }
int GetButtonConfigEnabled(Btn *b) { return b ? b->enabled : E(-3); }
int SetButtonConfigEnabled(Btn *b, int e) { if (!b) return E(-3); b->enabled = e; return 0; }
int GetButtonConfigVisible(Btn *b) { return b ? b->visible : E(-3); }
int SetButtonConfigVisible(Btn *b, int v) { if (!b) return E(-3); b->visible = v; return 0; }
int SetButtonConfigs(Btn **l, int persist)
{
    PAD;
    if (!l) return E(-3);
    for (; *l; l++) {
        P.btn[(*l)->mode][(*l)->idx] = **l;
        if (persist) P.per[(*l)->mode][(*l)->idx] = **l;
    }
    return 0;
}

/* promo screens, standard dialogs, continuous scroll, document viewing */
int SetPromoScreenFromPath(const char *f, int number, int orientation, int ms)
{
    PAD;
    if (number < 0 || number > 9 || orientation < 0 || orientation > 1 || ms <= 0) return E(-3);
    return keep(&P.promo[number][orientation], ld(f), -4);
}
int DeletePromoScreen(int number, int orientation)
{
    PAD;
    if (number < 0 || number > 9 || orientation < 0 || orientation > 1) return E(-3);
    if (!P.promo[number][orientation]) return E(-4);
    free(P.promo[number][orientation]); P.promo[number][orientation] = 0;
    return 0;
}
int SDialogSetMode(void) { PAD; return E(-1); }
int SDialogSetImage(void *image, int column, int row, int buffer) { PAD; return E(-5); }
int SDialogSetImageFromPath(void *path, int column, int row, int buffer, int load) { PAD; return E(-5); }
int SDialogUpdateDisplay(int copy) { PAD; return E(-5); }
int SDialogClearDisplay(int buffer) { PAD; return E(-5); }
int SDialogSetFontFromPath(const char *path, int load) { PAD; return E(-5); }
int SDialogSetText(const char *text, int column, int row, int color, int background) { PAD; return E(-5); }
int SetContinuousScrollMode(int pages, int tiles, int start, int offset, const char *f, int w, int h)
{
    PAD;
    if (pages < 1 || tiles < 1 || start < 0 || start >= tiles || offset < 0 || w <= 0 || h <= 0) return E(-3);
    BM *b = ld(f);
    if (!b) return E(-4);
    free(b);
    P.pages = pages; P.tiles = tiles; P.mode = 3;
    return 0;
}
static int tile(int t, int page) { return P.mode != 3 ? E(-5) : t < 0 || t >= P.tiles || page < 0 || page >= P.pages ? E(-3) : 0; }
int SetContinuousScrollTileNumber(int t, int tiles, int offset) { PAD; return tile(t, 0) ? P.err : offset < 0 ? E(-3) : 0; }
int SetContinuousScrollTile(BM *b, int t, int page, int tiles) { PAD; return tile(t, page) ? P.err : b ? 0 : E(-3); }
int SetContinuousScrollTileFromPath(const char *f, int t, int page, int tiles)
{
    PAD;
    if (tile(t, page)) return P.err;
    BM *b = ld(f);
    int ok = b != 0;
    free(b);
    return ok ? 0 : E(-4);
}
static int doc(BM *b, int e, int page, int pages)
{
    if (page < 0 || page >= pages) { free(b); return E(-3); }
    if (keep(&P.doc, b, e)) return P.err;
    P.mode = 4; P.page = page;
    return 0;
}
int SetDocumentViewing(BM *b, int page, int pages) { PAD; return doc(bdup(b), -3, page, pages); }
int SetDocumentViewingFromPath(const char *f, int page, int pages) { PAD; return doc(ld(f), -4, page, pages); }
