/* Stand-in for the camera vendor's device-search SDK (qv_search.dll), which cannot be had here.
 * The "LAN" is a text file named by the environment variable QV_DEVICES, one device a line:
 *   id,ip,model,mac,mask,gateway,version,name
 * Each search finds every device of that file; Modify applies the configuration commands the
 * program sends (netconf set/list, paraconf set/list) to the device's state in memory. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_DEV 64
#define FIELD 64
#define MAX_PARAM 16
#define VALUE 256

typedef struct {
    char id[FIELD], ip[FIELD], model[FIELD], mac[FIELD], mask[FIELD], gateway[FIELD], version[FIELD], name[FIELD];
} qv_device_t;

typedef struct {
    qv_device_t info;
    int status;
    int find_count;
} device_info_t;

typedef struct {
    qv_device_t dev;
    char dhcp[8], dnsstat[8], fdns[FIELD], sdns[FIELD];
    char keys[MAX_PARAM][FIELD], values[MAX_PARAM][VALUE];
    int param_count;
} device_t;

static device_t lan[MAX_DEV];
static int lan_count = -1;
static device_info_t found[MAX_DEV];
static int found_count;
static int modify_code = 2;
static char modify_result[8192];

static void copy(char *dst, const char *src, size_t size)
{
    snprintf(dst, size, "%s", src ? src : "");
}

static void load_lan(void)
{
    const char *path = getenv("QV_DEVICES");
    char line[1024];
    FILE *f;
    lan_count = 0;
    if (!path || !(f = fopen(path, "r")))
        return;
    while (lan_count < MAX_DEV && fgets(line, sizeof line, f)) {
        char *fields[8] = {0}, *p = line;
        int n = 0;
        line[strcspn(line, "\r\n")] = 0;
        if (!line[0] || line[0] == '#')
            continue;
        while (n < 8 && p) {
            fields[n++] = p;
            p = strchr(p, ',');
            if (p)
                *p++ = 0;
        }
        device_t *d = &lan[lan_count++];
        memset(d, 0, sizeof *d);
        copy(d->dev.id, fields[0], FIELD);
        copy(d->dev.ip, fields[1], FIELD);
        copy(d->dev.model, fields[2], FIELD);
        copy(d->dev.mac, fields[3], FIELD);
        copy(d->dev.mask, fields[4], FIELD);
        copy(d->dev.gateway, fields[5], FIELD);
        copy(d->dev.version, fields[6], FIELD);
        copy(d->dev.name, fields[7], FIELD);
        copy(d->dhcp, "off", sizeof d->dhcp);
        copy(d->dnsstat, "0", sizeof d->dnsstat);
    }
    fclose(f);
}

int qv_search_start(void)
{
    if (lan_count < 0)
        load_lan();
    for (int i = 0; i < found_count; i++)
        found[i].status = 0;
    for (int i = 0; i < lan_count; i++) {
        int j = 0;
        while (j < found_count && strcmp(found[j].info.id, lan[i].dev.id) != 0)
            j++;
        if (j == found_count) {
            if (found_count == MAX_DEV)
                continue;
            found_count++;
            found[j].find_count = 0;
        }
        found[j].info = lan[i].dev;
        found[j].status = 1;
        found[j].find_count++;
    }
    return 0;
}

void qv_search_clear(void)
{
    found_count = 0;
}

int qv_search_count(void)
{
    return found_count;
}

int qv_search_info(int index, device_info_t *info)
{
    if (index < 0 || index >= found_count)
        return -1;
    *info = found[index];
    return 0;
}

/* Value of "-name value" in a command, or NULL. */
static const char *option(const char *cmd, const char *name, char *value, size_t size)
{
    char key[64];
    snprintf(key, sizeof key, " %s ", name);
    const char *p = strstr(cmd, key);
    if (!p)
        return NULL;
    p += strlen(key);
    size_t n = strcspn(p, " ");
    snprintf(value, size, "%.*s", (int)(n < size ? n : size - 1), p);
    return value;
}

static void set_option(const char *cmd, const char *name, char *field, size_t size)
{
    char value[FIELD];
    if (option(cmd, name, value, sizeof value))
        copy(field, value, size);
}

/* Stores each K{V} pair of "paraconf set -param K{V}K{V}..."; devid changes the device's ID. */
static void set_params(device_t *d, const char *p)
{
    while (*p == ' ')
        p++;
    while (*p) {
        const char *open = strchr(p, '{'), *close = open ? strchr(open, '}') : NULL;
        char key[FIELD];
        int i = 0;
        if (!close)
            break;
        snprintf(key, sizeof key, "%.*s", (int)(open - p), p);
        if (strcmp(key, "devid") == 0) {
            snprintf(d->dev.id, FIELD, "%.*s", (int)(close - open - 1), open + 1);
        } else {
            while (i < d->param_count && strcmp(d->keys[i], key) != 0)
                i++;
            if (i < MAX_PARAM) {
                if (i == d->param_count)
                    d->param_count++;
                copy(d->keys[i], key, FIELD);
                snprintf(d->values[i], VALUE, "%.*s", (int)(close - open - 1), open + 1);
            }
        }
        p = close + 1;
    }
}

int qv_search_modify(const char *id, const char *cmd)
{
    device_t *d = NULL;
    if (lan_count < 0)
        load_lan();
    for (int i = 0; i < lan_count; i++)
        if (strcmp(lan[i].dev.id, id) == 0)
            d = &lan[i];
    modify_result[0] = 0;
    if (!d) {
        modify_code = 1;
        return 1;
    }
    if (strncmp(cmd, "netconf set", 11) == 0) {
        set_option(cmd, "-ipaddr", d->dev.ip, FIELD);
        set_option(cmd, "-netmask", d->dev.mask, FIELD);
        set_option(cmd, "-gateway", d->dev.gateway, FIELD);
        set_option(cmd, "-hwaddr", d->dev.mac, FIELD);
        set_option(cmd, "-dhcp", d->dhcp, sizeof d->dhcp);
        set_option(cmd, "-dnsstat", d->dnsstat, sizeof d->dnsstat);
        set_option(cmd, "-fdnsip", d->fdns, FIELD);
        set_option(cmd, "-sdnsip", d->sdns, FIELD);
        copy(modify_result, "netconf set ok\n", sizeof modify_result);
    } else if (strncmp(cmd, "netconf list", 12) == 0) {
        snprintf(modify_result, sizeof modify_result,
                 "var ip=\"%s\";\nvar netmask=\"%s\";\nvar gateway=\"%s\";\nvar dhcpflag=\"%s\";\n"
                 "var dnsstat=\"%s\";\nvar fdnsip=\"%s\";\nvar sdnsip=\"%s\";\nvar macaddress=\"%s\";\n",
                 d->dev.ip, d->dev.mask, d->dev.gateway, d->dhcp, d->dnsstat, d->fdns, d->sdns, d->dev.mac);
    } else if (strncmp(cmd, "paraconf set -param", 19) == 0) {
        set_params(d, cmd + 19);
        copy(modify_result, "paraconf set ok\n", sizeof modify_result);
    } else if (strncmp(cmd, "paraconf list", 13) == 0) {
        for (int i = 0; i < d->param_count; i++) {
            size_t used = strlen(modify_result);
            snprintf(modify_result + used, sizeof modify_result - used, "%s=%s\n", d->keys[i], d->values[i]);
        }
    } else {
        modify_code = 1;
        return 1;
    }
    modify_code = 0;
    return 0;
}

int qv_search_modify_code(void)
{
    return modify_code;
}

int qv_search_modify_result(char *buffer, int size)
{
    copy(buffer, modify_result, (size_t)size);
    return (int)strlen(buffer);
}
