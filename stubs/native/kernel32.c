/* Stand-in for the Windows kernel32.dll profile API (GetPrivateProfileString,
 * WritePrivateProfileString, GetPrivateProfileSectionNames) over real ini files.
 * Strings are UTF-8 char* as Mono marshals them; '\' in paths is read as '/';
 * sections and keys compare case-insensitively. */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char *text; size_t len; } File;

static char *unix_path(const char *p)
{
    char *s = strdup(p);
    for (char *c = s; *c; c++)
        if (*c == '\\') *c = '/';
    return s;
}

static int load(const char *path, File *f)
{
    char *p = unix_path(path);
    FILE *fp = fopen(p, "rb");
    free(p);
    f->text = NULL;
    f->len = 0;
    if (!fp) return 0;
    fseek(fp, 0, SEEK_END);
    long n = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    f->text = malloc(n + 1);
    f->len = fread(f->text, 1, n, fp);
    f->text[f->len] = 0;
    fclose(fp);
    return 1;
}

/* one line of the file: [b, e) without the line break, next = start of the next line */
typedef struct { const char *b, *e, *next; } Line;

static int next_line(const char *text, const char *end, const char *at, Line *l)
{
    if (at >= end) return 0;
    if (at == text && end - at >= 3 && !memcmp(at, "\xEF\xBB\xBF", 3)) at += 3;
    const char *nl = memchr(at, '\n', end - at);
    l->b = at;
    l->next = nl ? nl + 1 : end;
    l->e = nl ? nl : end;
    if (l->e > l->b && l->e[-1] == '\r') l->e--;
    return 1;
}

static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* section header: name in [nb, ne) */
static int is_section(const Line *l, const char **nb, const char **ne)
{
    const char *b = l->b, *e = l->e;
    trim(&b, &e);
    if (b == e || *b != '[') return 0;
    const char *c = memchr(b, ']', e - b);
    if (!c) return 0;
    *nb = b + 1;
    *ne = c;
    trim(nb, ne);
    return 1;
}

/* key=value line: key in [kb, ke), value in [vb, ve) */
static int is_key(const Line *l, const char **kb, const char **ke, const char **vb, const char **ve)
{
    const char *b = l->b, *e = l->e;
    trim(&b, &e);
    if (b == e || *b == ';') return 0;
    const char *eq = memchr(b, '=', e - b);
    if (!eq) return 0;
    *kb = b; *ke = eq; trim(kb, ke);
    *vb = eq + 1; *ve = e; trim(vb, ve);
    return 1;
}

/* copies [b, e) into buf of size n, cut on a UTF-8 character boundary; returns the bytes copied */
static uint32_t copy_out(char *buf, uint32_t n, const char *b, const char *e)
{
    if (n == 0) return 0;
    size_t len = e - b;
    if (len > n - 1) {
        len = n - 1;
        while (len > 0 && ((unsigned char)b[len] & 0xC0) == 0x80) len--;
    }
    memcpy(buf, b, len);
    buf[len] = 0;
    return (uint32_t)len;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    File f;
    const char *found_b = NULL, *found_e = NULL;
    if (section && key && load(file, &f)) {
        const char *end = f.text + f.len, *at = f.text;
        int in = 0;
        Line l;
        while (!found_b && next_line(f.text, end, at, &l)) {
            const char *nb, *ne, *vb, *ve;
            at = l.next;
            if (is_section(&l, &nb, &ne))
                in = same(nb, ne, section);
            else if (in && is_key(&l, &nb, &ne, &vb, &ve) && same(nb, ne, key)) {
                if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) { vb++; ve--; }
                found_b = vb;
                found_e = ve;
            }
        }
        if (found_b) {
            uint32_t n = copy_out(ret, size, found_b, found_e);
            free(f.text);
            return n;
        }
        free(f.text);
    }
    if (!def) def = "";
    const char *b = def, *e = def + strlen(def);
    while (e > b && e[-1] == ' ') e--;
    return copy_out(ret, size, b, e);
}

uint32_t GetPrivateProfileSectionNames(char *ret, uint32_t size, const char *file)
{
    File f;
    uint32_t used = 0;
    if (size < 2) return 0;
    ret[0] = ret[1] = 0;
    if (!load(file, &f)) return 0;
    const char *end = f.text + f.len, *at = f.text;
    Line l;
    while (next_line(f.text, end, at, &l)) {
        const char *nb, *ne;
        at = l.next;
        if (!is_section(&l, &nb, &ne)) continue;
        if (used + (ne - nb) + 2 > size) {
            free(f.text);
            return size - 2;
        }
        memcpy(ret + used, nb, ne - nb);
        used += ne - nb;
        ret[used++] = 0;
        ret[used] = 0;
    }
    free(f.text);
    return used;
}

/* puts "key=val" at `at` in out (filled up to o), moving the rest down; returns the new end */
static char *insert_at(char *out, char *o, char *at, const char *key, const char *val, const char *eol)
{
    size_t tn = o - at, kn = strlen(key), vn = strlen(val), en = strlen(eol);
    int brk = at > out && at[-1] != '\n';
    size_t add = (brk ? en : 0) + kn + 1 + vn + en;
    memmove(at + add, at, tn);
    if (brk) { memcpy(at, eol, en); at += en; }
    memcpy(at, key, kn); at += kn;
    *at++ = '=';
    memcpy(at, val, vn); at += vn;
    memcpy(at, eol, en);
    return o + add;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    if (!section) return 1; /* Windows: flushes the cache, changes nothing */
    File f;
    load(file, &f);
    const char *text = f.text ? f.text : "", *end = text + f.len, *at = text;
    const char *eol = f.len && memmem(text, f.len, "\r\n", 2) ? "\r\n" : "\n";
    size_t cap = f.len + strlen(section) + (key ? strlen(key) : 0) + (val ? strlen(val) : 0) + 16;
    char *out = malloc(cap), *o = out;
    int in = 0, seen = 0, done = 0;
    char *last = NULL; /* end of the section's last key line in out */
    Line l;
#define PUT(p, n) (memcpy(o, (p), (n)), o += (n))
#define PUTS(s) PUT((s), strlen(s))
    if (f.len >= 3 && !memcmp(text, "\xEF\xBB\xBF", 3)) PUT(text, 3);
    while (next_line(text, end, at, &l)) {
        const char *nb, *ne, *vb, *ve;
        at = l.next;
        if (is_section(&l, &nb, &ne)) {
            if (in && !done && key && val) {  /* key not in the section: add it after its last key */
                o = insert_at(out, o, last, key, val, eol);
                done = 1;
            }
            in = same(nb, ne, section);
            if (in) seen = 1;
            if (in && !key) continue;  /* delete the section */
            PUT(l.b, l.next - l.b);
            if (in) last = o;
            continue;
        }
        if (in && !key) continue;
        if (in && !done && is_key(&l, &nb, &ne, &vb, &ve) && same(nb, ne, key)) {
            done = 1;
            if (val) { PUT(nb, ne - nb); PUTS("="); PUTS(val); PUTS(eol); }
            last = o;
            continue;
        }
        PUT(l.b, l.next - l.b);
        if (in && is_key(&l, &nb, &ne, &vb, &ve)) last = o;
    }
    if (key && val && !done) {
        if (in) {
            o = insert_at(out, o, last, key, val, eol);
        } else if (!seen) {
            if (o > out && o[-1] != '\n') PUTS(eol);
            PUTS("["); PUTS(section); PUTS("]"); PUTS(eol);
            PUTS(key); PUTS("="); PUTS(val); PUTS(eol);
        }
    }
#undef PUT
#undef PUTS
    free(f.text);
    char *p = unix_path(file);
    FILE *fp = fopen(p, "wb");
    free(p);
    if (!fp) { free(out); return 0; }
    size_t n = o - out, w = fwrite(out, 1, n, fp);
    fclose(fp);
    free(out);
    return w == n;
}
