/*
 * Stand-in for the Windows APIs that the code calls by P/Invoke, for mono on Linux:
 * Kernel32's private-profile (INI file) functions in their Unicode forms, and user32's ShowCursor.
 * Mono hands the strings over as UTF-16 (uint16_t); the INI file on disk is UTF-8 (LF line ends).
 * Sections and keys ignore case; lists are NUL-separated and end in two NULs; the return values
 * count the characters copied without the final NUL.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wch;

typedef struct {
    wch **lines;
    int count;
    int cap;
} Ini;

static size_t wlen(const wch *s)
{
    size_t n = 0;
    while (s[n]) n++;
    return n;
}

static wch *wdup(const wch *s, size_t n)
{
    wch *d = malloc((n + 1) * sizeof(wch));
    memcpy(d, s, n * sizeof(wch));
    d[n] = 0;
    return d;
}

static int is_space(wch c)
{
    return c == ' ' || c == '\t';
}

static wch fold(wch c)
{
    if (c >= 'A' && c <= 'Z') return c + 32;
    if (c >= 0xC0 && c <= 0xDE && c != 0xD7) return c + 32;
    return c;
}

/* Trims blanks around s[0..*n) and returns the new start. */
static const wch *trim(const wch *s, size_t *n)
{
    while (*n && is_space(*s)) { s++; (*n)--; }
    while (*n && is_space(s[*n - 1])) (*n)--;
    return s;
}

/* Compares s[0..n) with the NUL-terminated name, ignoring case and the blanks around both. */
static int same_name(const wch *s, size_t n, const wch *name)
{
    size_t m = wlen(name);
    s = trim(s, &n);
    name = trim(name, &m);
    if (n != m) return 0;
    for (size_t i = 0; i < n; i++)
        if (fold(s[i]) != fold(name[i])) return 0;
    return 1;
}

/* UTF-16 file name to a UTF-8 path. */
static char *to_utf8(const wch *s, size_t n)
{
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

static void add_line(Ini *ini, int at, wch *line)
{
    if (ini->count == ini->cap) {
        ini->cap = ini->cap ? ini->cap * 2 : 16;
        ini->lines = realloc(ini->lines, ini->cap * sizeof(wch *));
    }
    memmove(ini->lines + at + 1, ini->lines + at, (ini->count - at) * sizeof(wch *));
    ini->lines[at] = line;
    ini->count++;
}

static void remove_lines(Ini *ini, int from, int to)
{
    for (int i = from; i < to; i++) free(ini->lines[i]);
    memmove(ini->lines + from, ini->lines + to, (ini->count - to) * sizeof(wch *));
    ini->count -= to - from;
}

static void free_ini(Ini *ini)
{
    remove_lines(ini, 0, ini->count);
    free(ini->lines);
}

/* Reads the file into lines (UTF-8; a byte that is not UTF-8 is taken as Latin-1). 0 if it can't be opened. */
static int load(const wch *fileName, Ini *ini)
{
    memset(ini, 0, sizeof(*ini));
    char *path = to_utf8(fileName, wlen(fileName));
    FILE *f = fopen(path, "rb");
    free(path);
    if (!f) return 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *b = malloc(size + 1);
    size = (long)fread(b, 1, size, f);
    fclose(f);
    wch *u = malloc((size + 1) * sizeof(wch));
    size_t n = 0;
    long i = (size >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) ? 3 : 0;
    while (i < size) {
        uint32_t c = b[i];
        int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        int ok = k && i + k < size;
        for (int j = 1; ok && j <= k; j++) ok = (b[i + j] & 0xC0) == 0x80;
        if (ok) {
            c &= 0x3F >> k;
            for (int j = 1; j <= k; j++) c = (c << 6) | (b[i + j] & 0x3F);
            i += k;
        }
        i++;
        if (c >= 0x10000) {
            c -= 0x10000;
            u[n++] = 0xD800 + (c >> 10);
            c = 0xDC00 + (c & 0x3FF);
        }
        u[n++] = (wch)c;
    }
    free(b);
    size_t start = 0;
    for (size_t p = 0; p <= n; p++) {
        if (p == n || u[p] == '\n') {
            size_t e = p;
            if (e > start && u[e - 1] == '\r') e--;
            if (p < n || e > start) add_line(ini, ini->count, wdup(u + start, e - start));
            start = p + 1;
        }
    }
    free(u);
    return 1;
}

static int save(const wch *fileName, Ini *ini)
{
    char *path = to_utf8(fileName, wlen(fileName));
    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) return 0;
    for (int i = 0; i < ini->count; i++) {
        char *s = to_utf8(ini->lines[i], wlen(ini->lines[i]));
        fputs(s, f);
        fputs("\n", f);
        free(s);
    }
    return fclose(f) == 0;
}

/* The section name of a "[name]" line, or NULL for any other line. */
static const wch *section_of(const wch *line, size_t *n)
{
    size_t len = wlen(line);
    const wch *s = trim(line, &len);
    if (!len || s[0] != '[') return NULL;
    size_t e = 1;
    while (e < len && s[e] != ']') e++;
    *n = e - 1;
    return s + 1;
}

/* The key of a "key=value" line (the whole line when it has no '='), or NULL for blanks and comments. */
static const wch *key_of(const wch *line, size_t *n, const wch **value)
{
    size_t len = wlen(line);
    const wch *s = trim(line, &len);
    if (!len || s[0] == ';' || s[0] == '[') return NULL;
    size_t e = 0;
    while (e < len && s[e] != '=') e++;
    *value = e < len ? s + e + 1 : s + len;
    *n = e;
    return trim(s, n);
}

static int find_section(Ini *ini, const wch *name)
{
    for (int i = 0; i < ini->count; i++) {
        size_t n;
        const wch *s = section_of(ini->lines[i], &n);
        if (s && same_name(s, n, name)) return i;
    }
    return -1;
}

static int section_end(Ini *ini, int sec)
{
    size_t n;
    int i = sec + 1;
    while (i < ini->count && !section_of(ini->lines[i], &n)) i++;
    return i;
}

static int find_key(Ini *ini, int sec, const wch *name)
{
    int end = section_end(ini, sec);
    for (int i = sec + 1; i < end; i++) {
        size_t n;
        const wch *v;
        const wch *k = key_of(ini->lines[i], &n, &v);
        if (k && same_name(k, n, name)) return i;
    }
    return -1;
}

/* Copies a string, cut to the buffer; returns the characters copied without the NUL. */
static uint32_t copy_string(wch *ret, uint32_t size, const wch *s, size_t n)
{
    if (n > size - 1) n = size - 1;
    memcpy(ret, s, n * sizeof(wch));
    ret[n] = 0;
    return (uint32_t)n;
}

/* Appends s[0..n) and a NUL to the list buffer (*list, *len). */
static void list_add(wch **list, size_t *len, const wch *s, size_t n)
{
    *list = realloc(*list, (*len + n + 2) * sizeof(wch));
    memcpy(*list + *len, s, n * sizeof(wch));
    *len += n;
    (*list)[(*len)++] = 0;
}

/* Copies a NUL-separated list and its final NUL; when it doesn't fit, returns size - 2. */
static uint32_t copy_list(wch *ret, uint32_t size, const wch *list, size_t len)
{
    if (size < 2) { if (size) ret[0] = 0; return 0; }
    if (len + 1 <= size) {
        if (len) memcpy(ret, list, len * sizeof(wch));
        ret[len] = 0;
        if (!len) ret[1] = 0;
        return (uint32_t)len;
    }
    memcpy(ret, list, (size - 2) * sizeof(wch));
    ret[size - 2] = 0;
    ret[size - 1] = 0;
    return size - 2;
}

uint32_t GetPrivateProfileSectionNamesW(wch *ret, uint32_t size, const wch *fileName)
{
    Ini ini;
    wch *list = NULL;
    size_t len = 0;
    if (!ret || !fileName) return 0;
    load(fileName, &ini);
    for (int i = 0; i < ini.count; i++) {
        size_t n;
        const wch *s = section_of(ini.lines[i], &n);
        if (s) {
            s = trim(s, &n);
            list_add(&list, &len, s, n);
        }
    }
    uint32_t r = copy_list(ret, size, list, len);
    free(list);
    free_ini(&ini);
    return r;
}

uint32_t GetPrivateProfileSectionW(const wch *app, wch *ret, uint32_t size, const wch *fileName)
{
    Ini ini;
    wch *list = NULL;
    size_t len = 0;
    if (!ret || !app || !fileName) return 0;
    load(fileName, &ini);
    int sec = find_section(&ini, app);
    if (sec >= 0) {
        int end = section_end(&ini, sec);
        for (int i = sec + 1; i < end; i++) {
            size_t n;
            const wch *v;
            if (key_of(ini.lines[i], &n, &v)) {
                size_t m = wlen(ini.lines[i]);
                const wch *s = trim(ini.lines[i], &m);
                list_add(&list, &len, s, m);
            }
        }
    }
    uint32_t r = copy_list(ret, size, list, len);
    free(list);
    free_ini(&ini);
    return r;
}

uint32_t GetPrivateProfileStringW(const wch *app, const wch *key, const wch *def, wch *ret, uint32_t size, const wch *fileName)
{
    Ini ini;
    uint32_t r;
    if (!ret || !size || !fileName) return 0;
    if (!app) return GetPrivateProfileSectionNamesW(ret, size, fileName);
    load(fileName, &ini);
    int sec = find_section(&ini, app);
    if (!key) {
        /* No key: the section's key names as a list. */
        wch *list = NULL;
        size_t len = 0;
        int end = sec >= 0 ? section_end(&ini, sec) : 0;
        for (int i = sec + 1; sec >= 0 && i < end; i++) {
            size_t n;
            const wch *v;
            const wch *k = key_of(ini.lines[i], &n, &v);
            if (k) list_add(&list, &len, k, n);
        }
        r = copy_list(ret, size, list, len);
        free(list);
    } else {
        int line = sec >= 0 ? find_key(&ini, sec, key) : -1;
        if (line >= 0) {
            size_t n;
            const wch *v;
            key_of(ini.lines[line], &n, &v);
            n = wlen(v);
            v = trim(v, &n);
            /* A value in matching quotes is returned without them. */
            if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) { v++; n -= 2; }
            r = copy_string(ret, size, v, n);
        } else {
            static const wch empty[1] = { 0 };
            if (!def) def = empty;
            size_t n = wlen(def);
            while (n && is_space(def[n - 1])) n--;
            r = copy_string(ret, size, def, n);
        }
    }
    free_ini(&ini);
    return r;
}

int32_t WritePrivateProfileStringW(const wch *app, const wch *key, const wch *str, const wch *fileName)
{
    Ini ini;
    static const wch eq[1] = { '=' };
    if (!app || !fileName) return 0;
    load(fileName, &ini);
    int sec = find_section(&ini, app);
    int result = 1;
    if (!key || !str) {
        /* A null key deletes the section, a null value deletes the key. */
        int from = -1, to = -1;
        if (sec >= 0 && !key) { from = sec; to = section_end(&ini, sec); }
        if (sec >= 0 && key) { from = find_key(&ini, sec, key); to = from + 1; }
        if (from >= 0) { remove_lines(&ini, from, to); result = save(fileName, &ini); }
        free_ini(&ini);
        return result;
    }
    size_t kn = wlen(key), sn = wlen(str), an = wlen(app);
    const wch *k = trim(key, &kn);
    wch *line = malloc((kn + sn + 2) * sizeof(wch));
    memcpy(line, k, kn * sizeof(wch));
    line[kn] = '=';
    memcpy(line + kn + 1, str, sn * sizeof(wch));
    line[kn + 1 + sn] = 0;
    if (sec < 0) {
        wch *header = malloc((an + 3) * sizeof(wch));
        header[0] = '[';
        memcpy(header + 1, app, an * sizeof(wch));
        header[an + 1] = ']';
        header[an + 2] = 0;
        add_line(&ini, ini.count, header);
        add_line(&ini, ini.count, line);
    } else {
        int at = find_key(&ini, sec, key);
        if (at >= 0) {
            /* Keeps the key as the file spells it. */
            size_t n;
            const wch *v;
            const wch *old = key_of(ini.lines[at], &n, &v);
            wch *kept = malloc((n + sn + 2) * sizeof(wch));
            memcpy(kept, old, n * sizeof(wch));
            memcpy(kept + n, eq, sizeof(wch));
            memcpy(kept + n + 1, str, sn * sizeof(wch));
            kept[n + 1 + sn] = 0;
            free(ini.lines[at]);
            free(line);
            ini.lines[at] = kept;
        } else {
            /* A new key goes after the section's last non-blank line. */
            at = section_end(&ini, sec);
            while (at > sec + 1 && wlen(ini.lines[at - 1]) == 0) at--;
            add_line(&ini, at, line);
        }
    }
    result = save(fileName, &ini);
    free_ini(&ini);
    return result;
}

static int cursor_count = 0;

/* user32 ShowCursor: raises or lowers the display counter and returns its new value. */
int32_t ShowCursor(int32_t show)
{
    cursor_count += show ? 1 : -1;
    return cursor_count;
}
