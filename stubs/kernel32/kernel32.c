/* Stand-in for Windows' kernel32: the two INI calls that PubFunc imports,
   built by gcc into libkernel32.so so that PubFunc runs under Mono. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Moves *a and *b inward past blanks. */
static void trim(const char **a, const char **b)
{
    while (*a < *b && isspace((unsigned char)**a))
        (*a)++;
    while (*b > *a && isspace((unsigned char)(*b)[-1]))
        (*b)--;
}

/* Whether [a, b), trimmed, is name, case aside. */
static int same(const char *a, const char *b, const char *name)
{
    trim(&a, &b);
    return (size_t)(b - a) == strlen(name) && strncasecmp(a, name, b - a) == 0;
}

/* The whole file, with '\' read as a separator as on Windows; "" where there is none. */
static char *load(const char *file, char **path)
{
    char *c, *text;
    long n = 0;
    FILE *f;
    *path = strdup(file);
    for (c = *path; *c; c++)
        if (*c == '\\')
            *c = '/';
    f = fopen(*path, "rb");
    if (f && fseek(f, 0, SEEK_END) == 0)
        n = ftell(f);
    text = calloc(n + 1, 1);
    if (f)
    {
        rewind(f);
        n = fread(text, 1, n, f);
        text[n] = 0;
        fclose(f);
    }
    return text;
}

/* Looks for key in [section]: 2 where it stands, its line at *at and the value at *val..*end;
   1 where only the section does, *at the end of its last line; 0 where neither does. */
static int find(const char *text, const char *section, const char *key,
                const char **at, const char **val, const char **end)
{
    const char *line, *next, *eq, *stop;
    int in = 0, found = 0;
    for (line = text; *line; line = next)
    {
        stop = strchr(line, '\n');
        next = stop ? stop + 1 : (stop = line + strlen(line));
        *val = line;
        *end = stop;
        trim(val, end);
        if (**val == '[' && memchr(*val, ']', *end - *val))
        {
            in = same(*val + 1, memchr(*val, ']', *end - *val), section);
            found |= in;
        }
        else if (in && (eq = memchr(line, '=', stop - line)) && same(line, eq, key))
        {
            *at = line;
            *val = eq + 1;
            trim(val, end);
            return 2;
        }
        if (in && *val < *end)
            *at = stop;
    }
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    const char *at, *val, *end;
    char *path, *text = load(file, &path);
    int n;
    if (find(text, section, key, &at, &val, &end) != 2)
    {
        val = def;
        end = def + strlen(def);
    }
    n = end - val < size - 1 ? end - val : size - 1;
    memcpy(ret, val, n);
    ret[n] = 0;
    free(text);
    free(path);
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value,
                              const char *file)
{
    const char *at, *val, *end;
    char *path, *text = load(file, &path);
    size_t n = strlen(text);
    int where = find(text, section, key, &at, &val, &end);
    FILE *f = fopen(path, "wb");
    if (f)
    {
        if (where == 0)
            fprintf(f, "%s%s[%s]\n%s=%s\n", text, n && text[n - 1] != '\n' ? "\n" : "",
                    section, key, value);
        else
            fprintf(f, "%.*s%s%s=%s%s", (int)(at - text), text, where == 1 ? "\n" : "",
                    key, value, where == 2 ? end : at);
        fclose(f);
    }
    free(text);
    free(path);
    return f != NULL;
}
