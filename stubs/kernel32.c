/*
 * Stand-in for the Windows API on Linux -- not project code.
 *
 * libkernel32.so: the two kernel32 profile (ini file) functions that the project's IniFile
 * classes P/Invoke with [DllImport("kernel32")] (Tools/src/tools/IniFile.cs and
 * CommonTools/COMMON/IniFile.cs). Mono looks for libkernel32.so beside the
 * exe. The strings come in as char* (ANSI marshalling, which is UTF-8 on Mono); the bytes of the
 * file are used as they are.
 *
 * Windows semantics, as far as the callers need them:
 *   - "[section]" lines and "key=value" lines; names compare case-insensitively (ASCII); spaces
 *     around names and values are trimmed on read; a value in matching quotes loses the quotes.
 *   - Get with a null section lists the section names, with a null key the keys of the section:
 *     each name ends with a zero, then one more zero; the return value leaves that last zero out.
 *     A list that does not fit is cut and ended with two zeros, returning size - 2.
 *   - Get of a missing key copies the default (null = ""), trailing blanks removed. A value that
 *     does not fit is cut to size - 1 (not inside a UTF-8 character). The return value is the
 *     number of bytes copied, without the terminating zero.
 *   - Write with a null key deletes the section, with a null value the key. A new key goes after
 *     the last line of its section, a new section at the end of the file. The file is created if
 *     missing (its folder is not). Every other line stays as it is. Returns 1, or 0 on failure.
 *   - A backslash in the file name is a path separator. A bare file name is taken relative to the
 *     working directory (Windows would use its Windows folder).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

enum { OTHER, SECTION, KEY };

struct line {
    const char *start; size_t len;   /* the whole line, newline included */
    int kind;
    const char *name; size_t nlen;   /* section or key name, trimmed */
    const char *val; size_t vlen;    /* value, trimmed (keys only) */
};

static int blank(char c) { return c == ' ' || c == '\t'; }

static void trim(const char **s, size_t *n)
{
    while (*n && blank(**s)) { (*s)++; (*n)--; }
    while (*n && blank((*s)[*n - 1])) (*n)--;
}

static int same(const char *a, size_t n, const char *b)
{
    return b && strlen(b) == n && strncasecmp(a, b, n) == 0;
}

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; p && *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Reads the whole file; a missing file gives NULL with *n = 0. */
static char *load(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    char *buf = NULL;
    long size;
    *n = 0;
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (size = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0
        && (buf = malloc(size + 1)) != NULL)
        buf[*n = fread(buf, 1, size, f)] = 0;
    fclose(f);
    return buf;
}

/* Splits the text into lines and classifies them. */
static struct line *parse(const char *buf, size_t n, size_t *count)
{
    size_t cap = 16, pos = 0;
    struct line *lines = malloc(cap * sizeof *lines);
    *count = 0;
    while (lines && pos < n) {
        const char *s = buf + pos, *nl = memchr(s, '\n', n - pos), *eq;
        size_t len = nl ? (size_t)(nl - s) + 1 : n - pos, tl = len;
        struct line *l;
        if (*count == cap) {
            struct line *more = realloc(lines, (cap *= 2) * sizeof *lines);
            if (!more) { free(lines); *count = 0; return NULL; }
            lines = more;
        }
        l = &lines[(*count)++];
        memset(l, 0, sizeof *l);
        l->start = s; l->len = len; l->kind = OTHER;
        pos += len;
        while (tl && (s[tl - 1] == '\n' || s[tl - 1] == '\r')) tl--;
        trim(&s, &tl);
        if (tl && s[0] == '[') {
            const char *end = memchr(s, ']', tl);
            l->kind = SECTION; l->name = s + 1;
            l->nlen = end ? (size_t)(end - s) - 1 : tl - 1;
            trim(&l->name, &l->nlen);
        } else if (tl && s[0] != ';' && s[0] != '#' && (eq = memchr(s, '=', tl)) != NULL) {
            l->kind = KEY; l->name = s; l->nlen = eq - s;
            l->val = eq + 1; l->vlen = tl - (eq - s) - 1;
            trim(&l->name, &l->nlen);
            trim(&l->val, &l->vlen);
        }
    }
    return lines;
}

/* Appends one name and its zero to a list; returns 0 once the list is full (and ended). */
static int add_name(char *out, int size, int *pos, const char *name, size_t n)
{
    if ((size_t)*pos + n + 2 > (size_t)size) {
        size_t fit = size - 2 - *pos;
        memcpy(out + *pos, name, fit);
        out[size - 2] = out[size - 1] = 0;
        *pos = size - 2;
        return 0;
    }
    memcpy(out + *pos, name, n);
    *pos += n;
    out[(*pos)++] = 0;
    return 1;
}

static int list_names(const char *section, struct line *lines, size_t count, char *out, int size)
{
    int pos = 0, in = 0, room = 1;
    size_t i, j;
    if (size < 2) { out[0] = 0; return 0; }
    for (i = 0; i < count && room; i++) {
        struct line *l = &lines[i];
        if (l->kind == SECTION) {
            in = section && same(l->name, l->nlen, section);
            if (!section) {
                for (j = 0; j < i; j++)   /* each name once */
                    if (lines[j].kind == SECTION && lines[j].nlen == l->nlen
                        && strncasecmp(lines[j].name, l->name, l->nlen) == 0)
                        break;
                if (j == i) room = add_name(out, size, &pos, l->name, l->nlen);
            }
        } else if (l->kind == KEY && in) {
            room = add_name(out, size, &pos, l->name, l->nlen);
        }
    }
    if (room) out[pos] = 0;
    if (pos == 0) out[1] = 0;       /* an empty list is two zeros */
    return pos;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *out, int size, const char *file)
{
    char *path, *buf;
    size_t n = 0, count = 0, i, vlen;
    struct line *lines;
    const char *val = NULL;
    int in = 0, result;

    if (!out || size <= 0) return 0;
    pthread_mutex_lock(&lock);
    path = file ? unix_path(file) : NULL;
    buf = path ? load(path, &n) : NULL;
    lines = parse(buf ? buf : "", n, &count);

    if (!section || !key) {
        result = list_names(section, lines, lines ? count : 0, out, size);
    } else {
        for (i = 0; lines && i < count && !val; i++) {
            if (lines[i].kind == SECTION)
                in = same(lines[i].name, lines[i].nlen, section);
            else if (lines[i].kind == KEY && in && same(lines[i].name, lines[i].nlen, key)) {
                val = lines[i].val; vlen = lines[i].vlen;
                if (vlen >= 2 && (val[0] == '"' || val[0] == '\'') && val[vlen - 1] == val[0]) {
                    val++; vlen -= 2;
                }
            }
        }
        if (!val) {
            val = def ? def : "";
            vlen = strlen(val);
            while (vlen && blank(val[vlen - 1])) vlen--;
        }
        if (vlen > (size_t)size - 1) {
            vlen = size - 1;
            while (vlen && ((unsigned char)val[vlen] & 0xC0) == 0x80) vlen--;   /* not inside a character */
        }
        memcpy(out, val, vlen);
        out[vlen] = 0;
        result = (int)vlen;
    }

    free(lines);
    free(buf);
    free(path);
    pthread_mutex_unlock(&lock);
    return result;
}

/* Writes a line to f, first ending the previous line if it had no newline. */
static void put(FILE *f, const char *s, size_t n, int *at_eol, const char *eol)
{
    if (!n) return;
    if (!*at_eol) fputs(eol, f);
    fwrite(s, 1, n, f);
    *at_eol = s[n - 1] == '\n';
}

static void put_key(FILE *f, const char *key, const char *value, int *at_eol, const char *eol)
{
    if (!*at_eol) fputs(eol, f);
    fprintf(f, "%s=%s%s", key, value, eol);
    *at_eol = 1;
}

static int blank_line(const struct line *l)
{
    size_t i;
    for (i = 0; i < l->len; i++)
        if (!blank(l->start[i]) && l->start[i] != '\r' && l->start[i] != '\n') return 0;
    return 1;
}

/* The C# side declares the BOOL result as long, so it is returned 64 bits wide. */
int64_t WritePrivateProfileString(const char *section, const char *key, const char *value,
                                  const char *file)
{
    char *path, *buf, *nl;
    size_t n = 0, count = 0, i, found = (size_t)-1, last = (size_t)-1;
    struct line *lines;
    int in = 0, seen = 0, at_eol = 1, ok = 0;
    const char *eol;
    FILE *f;

    if (!section || !file) return 0;
    pthread_mutex_lock(&lock);
    path = unix_path(file);
    buf = path ? load(path, &n) : NULL;
    lines = parse(buf ? buf : "", n, &count);
    if (!path || !lines) goto done;
    nl = buf ? memchr(buf, '\n', n) : NULL;
    eol = nl && nl > buf && nl[-1] == '\r' ? "\r\n" : "\n";

    /* found: the key's line; last: the last non-blank line of the first matching section */
    for (i = 0; i < count; i++) {
        if (lines[i].kind == SECTION) {
            in = same(lines[i].name, lines[i].nlen, section);
            if (in && seen) in = 2;              /* a later section of the same name */
            if (in) seen = 1;
        }
        if (!in) continue;
        if (lines[i].kind == KEY && key && found == (size_t)-1 && same(lines[i].name, lines[i].nlen, key))
            found = i;
        if (in == 1 && !blank_line(&lines[i]))
            last = i;
    }
    if (!buf && (!key || !value)) { ok = 1; goto done; }   /* nothing to delete */

    if (!(f = fopen(path, "wb"))) goto done;
    in = 0;
    for (i = 0; i < count; i++) {
        struct line *l = &lines[i];
        if (l->kind == SECTION) in = same(l->name, l->nlen, section);
        if (in && !key) continue;                                   /* delete the section */
        if (in && !value && l->kind == KEY && same(l->name, l->nlen, key)) continue;  /* delete the key */
        if (i == found && value)
            put_key(f, key, value, &at_eol, eol);                  /* a changed key */
        else
            put(f, l->start, l->len, &at_eol, eol);
        if (i == last && found == (size_t)-1 && key && value)
            put_key(f, key, value, &at_eol, eol);                  /* a new key */
    }
    if (!seen && key && value) {                                    /* a new section */
        if (!at_eol) fputs(eol, f);
        fprintf(f, "[%s]%s", section, eol);
        put_key(f, key, value, &at_eol, eol);
    }
    ok = fclose(f) == 0;

done:
    free(lines);
    free(buf);
    free(path);
    pthread_mutex_unlock(&lock);
    return ok;
}
