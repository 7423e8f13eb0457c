/* Stand-in for the two kernel32 calls the add-in imports for its INI files
   (GetPrivateProfileString, WritePrivateProfileString), which Mono doesn't have.
   Built with gcc into libkernel32.so beside each assembly that loads the add-in.
   UTF-8 files, by Windows' rules: section and key names match without regard to case,
   values are trimmed; the default when the file, section or key is missing; the file,
   section or key is made on write. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *s = malloc(n + 1);
    s[fread(s, 1, n, f)] = 0;
    fclose(f);
    return s;
}

/* [b, e) without the white space around it */
static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b))
        (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    return (size_t)(e - b) == strlen(name) && strncasecmp(b, name, e - b) == 0;
}

/* Looks for key in section. Sets *sec_end to where a new key of the section goes (-1: no such
   section), and *line, *line_end and *val, *val_end to the key's line and value (*line -1: no key). */
static void find(const char *s, const char *section, const char *key, long *sec_end,
                 long *line, long *line_end, const char **val, const char **val_end)
{
    int in = 0;
    *sec_end = *line = -1;
    for (const char *p = s; *p;)
    {
        const char *nl = strchr(p, '\n');
        const char *end = nl ? nl : p + strlen(p);
        const char *b = p, *e = end;
        trim(&b, &e);
        if (b < e && *b == '[' && e[-1] == ']')
        {
            in = same(b + 1, e - 1, section);
            if (in)
                *sec_end = (nl ? nl + 1 : end) - s;
        }
        else if (in && b < e)
        {
            const char *eq = memchr(b, '=', e - b);
            const char *kb = b, *ke = eq ? eq : e;
            trim(&kb, &ke);
            if (eq && *line < 0 && same(kb, ke, key))
            {
                *line = p - s;
                *line_end = (nl ? nl + 1 : end) - s;
                *val = eq + 1;
                *val_end = e;
                trim(val, val_end);
            }
            *sec_end = (nl ? nl + 1 : end) - s;
        }
        p = nl ? nl + 1 : end;
    }
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *s = read_file(path);
    const char *b = def ? def : "", *e = b + strlen(b);
    long sec_end, line, line_end;
    if (s)
        find(s, section, key, &sec_end, &line, &line_end, &b, &e);
    if (!s || line < 0)
    {
        b = def ? def : "";
        e = b + strlen(b);
    }
    if (e - b > 1 && (*b == '"' || *b == '\'') && e[-1] == *b)
    {
        b++;
        e--;
    }
    int n = size < 1 ? 0 : (e - b < size ? (int)(e - b) : size - 1);
    if (size > 0)
    {
        memcpy(ret, b, n);
        ret[n] = 0;
    }
    free(s);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *s = read_file(path);
    if (!s)
        s = calloc(1, 1);
    long len = strlen(s), sec_end, line, line_end;
    const char *vb, *ve;
    find(s, section, key, &sec_end, &line, &line_end, &vb, &ve);
    FILE *f = fopen(path, "wb");
    if (!f)
    {
        free(s);
        return 0;
    }
    if (line >= 0)
    {
        fwrite(s, 1, line, f);
        fprintf(f, "%s=%s\n", key, val);
        fputs(s + line_end, f);
    }
    else if (sec_end >= 0)
    {
        fwrite(s, 1, sec_end, f);
        if (sec_end > 0 && s[sec_end - 1] != '\n')
            fputc('\n', f);
        fprintf(f, "%s=%s\n", key, val);
        fputs(s + sec_end, f);
    }
    else
    {
        fputs(s, f);
        if (len > 0 && s[len - 1] != '\n')
            fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    }
    fclose(f);
    free(s);
    return 1;
}
