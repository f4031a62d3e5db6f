/* Stands in for kernel32's private-profile functions, which IniFiles calls through
 * [DllImport("kernel32")] (Mono loads libkernel32.so from the program's folder):
 * GetPrivateProfileString (ANSI: Mono passes UTF-8), GetPrivateProfileStringW (CharSet.Unicode:
 * UTF-16) and WritePrivateProfileString. The files are UTF-8 text; '\' in a path is read as '/'.
 * As Windows documents them: sections and keys compare case-insensitively, a value loses its
 * surrounding blanks and one pair of enclosing quotes, a missing key gives the default (without
 * trailing blanks), the copy is cut at size-1 and the count copied is returned; a write replaces
 * the key's line, adds the key at the end of its section or the section at the end of the file,
 * keeps every other line, and a NULL value deletes the key. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { const char *s, *e; } span;
struct hit { const char *line, *eq, *next, *sec_end; span val; };

static span trim(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    return (span){ s, e };
}

static int same(span a, const char *b)
{
    span t = trim(b, b + strlen(b));
    return a.e - a.s == t.e - t.s && strncasecmp(a.s, t.s, t.e - t.s) == 0;
}

static FILE *open_path(const char *path, const char *mode)
{
    char p[4096];
    snprintf(p, sizeof p, "%s", path);
    for (char *c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return fopen(p, mode);
}

static char *load(const char *path)
{
    FILE *f = path ? open_path(path, "rb") : NULL;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    rewind(f);
    char *buf = n < 0 ? NULL : malloc(n + 1);
    if (!buf) return fclose(f), NULL;
    buf[fread(buf, 1, n, f)] = 0;
    fclose(f);
    return buf;
}

/* Finds key in section: the key's line and value, or only where the section's last line ends. */
static int find(const char *buf, const char *sec, const char *key, struct hit *h)
{
    int in = 0;
    h->sec_end = NULL;
    if (strncmp(buf, "\xEF\xBB\xBF", 3) == 0) buf += 3;
    for (const char *l = buf; *l;) {
        const char *e = strchr(l, '\n'), *next = e ? e + 1 : l + strlen(l);
        span t = trim(l, e ? e : next);
        if (t.s < t.e && *t.s == '[') {
            const char *c = memchr(t.s, ']', t.e - t.s);
            if (in) break;
            if ((in = c && same(trim(t.s + 1, c), sec))) h->sec_end = next;
        } else if (in && t.s < t.e) {
            const char *q = memchr(t.s, '=', t.e - t.s);
            h->sec_end = next;
            if (*t.s != ';' && q && same(trim(t.s, q), key)) {
                h->line = l, h->eq = q + 1, h->next = next, h->val = trim(q + 1, t.e);
                return 1;
            }
        }
        l = next;
    }
    return 0;
}

static char *lookup(const char *sec, const char *key, const char *def, const char *path)
{
    char *buf = sec && key ? load(path) : NULL, *r;
    struct hit h;
    if (buf && find(buf, sec, key, &h)) {
        span v = h.val;
        if (v.e - v.s >= 2 && (*v.s == '"' || *v.s == '\'') && v.e[-1] == *v.s) v.s++, v.e--;
        r = strndup(v.s, v.e - v.s);
    } else {
        size_t n = strlen(def = def ? def : "");
        while (n && isspace((unsigned char)def[n - 1])) n--;
        r = strndup(def, n);
    }
    free(buf);
    return r;
}

int GetPrivateProfileString(const char *sec, const char *key, const char *def, char *out, int size, const char *path)
{
    if (size <= 0) return 0;
    char *v = lookup(sec, key, def, path);
    size_t n = strlen(v);
    if (n > (size_t)size - 1)
        for (n = size - 1; n && (v[n] & 0xC0) == 0x80; n--) ; /* do not split a UTF-8 sequence */
    memcpy(out, v, n);
    out[n] = 0;
    free(v);
    return n;
}

static char *utf8(const uint16_t *w)
{
    if (!w) return NULL;
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(3 * n + 1), *o = s;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) *o++ = c;
        else if (c < 0x800) *o++ = 0xC0 | c >> 6, *o++ = 0x80 | (c & 0x3F);
        else if (c < 0x10000) *o++ = 0xE0 | c >> 12, *o++ = 0x80 | (c >> 6 & 0x3F), *o++ = 0x80 | (c & 0x3F);
        else *o++ = 0xF0 | c >> 18, *o++ = 0x80 | (c >> 12 & 0x3F), *o++ = 0x80 | (c >> 6 & 0x3F), *o++ = 0x80 | (c & 0x3F);
    }
    *o = 0;
    return s;
}

int GetPrivateProfileStringW(const uint16_t *sec, const uint16_t *key, const uint16_t *def, uint16_t *out, int size, const uint16_t *path)
{
    if (size <= 0) return 0;
    char *s = utf8(sec), *k = utf8(key), *d = utf8(def), *p = utf8(path), *v = lookup(s, k, d, p);
    int n = 0;
    for (const unsigned char *c = (const unsigned char *)v; *c;) {
        uint32_t u = *c++;
        int more = u >= 0xF0 ? 3 : u >= 0xE0 ? 2 : u >= 0xC0 ? 1 : 0;
        u &= more ? 0x3F >> more : 0x7F;
        for (; more && (*c & 0xC0) == 0x80; more--) u = u << 6 | (*c++ & 0x3F);
        if (n + 1 + (u >= 0x10000) > size - 1) break;
        if (u >= 0x10000) out[n++] = 0xD800 + ((u - 0x10000) >> 10), u = 0xDC00 + (u & 0x3FF);
        out[n++] = u;
    }
    out[n] = 0;
    free(s), free(k), free(d), free(p), free(v);
    return n;
}

long WritePrivateProfileString(const char *sec, const char *key, const char *val, const char *path)
{
    if (!sec || !key) return 0;
    char *buf = load(path);
    if (!buf) buf = strdup("");
    struct hit h;
    int found = find(buf, sec, key, &h);
    const char *nl = strstr(buf, "\r\n") ? "\r\n" : "\n";
    FILE *f = found || val ? open_path(path, "wb") : NULL;
    long ok = f || !val;
    if (f) {
        const char *rest = found ? (val ? h.eq : h.line) : h.sec_end ? h.sec_end : buf + strlen(buf);
        fwrite(buf, 1, rest - buf, f);
        if (rest > buf && rest[-1] != '\n' && !found) fputs(nl, f);
        if (!found && !h.sec_end) fprintf(f, "[%s]%s", sec, nl);
        if (!found) fprintf(f, "%s=", key);
        if (val) fprintf(f, "%s%s", val, nl);
        fputs(found ? h.next : rest, f);
        fclose(f);
    }
    free(buf);
    return ok;
}
