// Stand-in for the maker's native library ixbedor.win64.dll: helpers shared by its entry points.
#include "common.h"
#include <cmath>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <filesystem>
#include <fstream>
#ifdef _WIN32
#define NOMINMAX
#include <windows.h>
#endif

const double RHO0 = 1.2, A_WEIGHT[8] = {-26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1};

json read_request(const unsigned char* request)
{
    const char* p = reinterpret_cast<const char*>(request);
    size_t i = 0;
    while (p[i] == ' ' || p[i] == '\t' || p[i] == '\r' || p[i] == '\n') i++;
    size_t start = i;
    int depth = 0;
    bool inString = false;
    for (;; i++) {
        char c = p[i];
        if (inString) {
            if (c == '\\') i++;
            else if (c == '"') inString = false;
            continue;
        }
        if (c == '"') inString = true;
        else if (c == '{' || c == '[') depth++;
        else if (c == '}' || c == ']') {
            if (--depth == 0) { i++; break; }
        }
        else if (depth == 0 && (c == ',' || c == ' ' || c == '\0')) break; // a bare scalar
    }
    return json::parse(std::string(p + start, i - start), nullptr, false);
}

int respond(const json& answer, char** response)
{
    std::string text = answer.dump(-1, ' ', false, json::error_handler_t::replace);
    char* out = static_cast<char*>(std::malloc(text.size() + 1));
    std::memcpy(out, text.c_str(), text.size() + 1);
    *response = out;
    return static_cast<int>(text.size());
}

json base(bool ok, const std::string& message)
{
    return json{{"Success", ok}, {"Message", message}};
}

json load_data_file(const std::string& path, std::string& message)
{
    std::ifstream in(std::filesystem::u8path(path));
    if (!in) {
        message = "Data file not found: " + path;
        return nullptr;
    }
    json data = json::parse(in, nullptr, false);
    if (data.is_discarded() || !data.is_object()) {
        message = "Data file unreadable: " + path;
        return nullptr;
    }
    return data;
}

double num(const json& j, const char* key, double fallback)
{
    if (!j.is_object() || !j.contains(key)) return fallback;
    const json& v = j[key];
    if (v.is_number()) return v.get<double>();
    if (v.is_string()) {
        const std::string s = v.get<std::string>();
        char* end = nullptr;
        double d = std::strtod(s.c_str(), &end);
        if (end != s.c_str()) return d;
    }
    return fallback;
}

std::string str(const json& j, const char* key, const std::string& fallback)
{
    if (!j.is_object() || !j.contains(key) || j[key].is_null()) return fallback;
    const json& v = j[key];
    return v.is_string() ? v.get<std::string>() : v.dump();
}

std::string fmt(double v, int decimals)
{
    char b[64];
    std::snprintf(b, sizeof b, "%.*f", decimals, v);
    return b;
}

double interpolate(const json& points, double x, const std::function<std::pair<double, double>(const json&)>& xy)
{
    for (size_t i = 1; i < points.size(); i++) {
        auto [x0, y0] = xy(points[i - 1]);
        auto [x1, y1] = xy(points[i]);
        if (x >= x0 && x <= x1) return y0 + (x1 > x0 ? (x - x0) / (x1 - x0) : 0) * (y1 - y0);
    }
    return NAN;
}

double bisect(const std::function<double(double)>& f, double lo, double hi)
{
    if (f(lo) < 0 || f(hi) > 0) return NAN;
    for (int i = 0; i < 100; i++) {
        double mid = (lo + hi) / 2;
        (f(mid) >= 0 ? lo : hi) = mid;
    }
    return (lo + hi) / 2;
}

Canvas::Canvas(int w, int h) : width(w > 0 ? w : 1), height(h > 0 ? h : 1), rgb(size_t(width) * height * 3, 255) {}

void Canvas::pixel(int x, int y, uint8_t r, uint8_t g, uint8_t b)
{
    if (x < 0 || y < 0 || x >= width || y >= height) return;
    uint8_t* p = &rgb[(size_t(y) * width + x) * 3];
    p[0] = r; p[1] = g; p[2] = b;
}

void Canvas::line(double x0, double y0, double x1, double y1, uint8_t r, uint8_t g, uint8_t b)
{
    int steps = int(std::max(std::fabs(x1 - x0), std::fabs(y1 - y0))) + 1;
    if (steps > 100000) steps = 100000;
    for (int i = 0; i <= steps; i++) {
        double t = double(i) / steps;
        pixel(int(std::lround(x0 + (x1 - x0) * t)), int(std::lround(y0 + (y1 - y0) * t)), r, g, b);
    }
}

void Canvas::polyline(const std::vector<std::pair<double, double>>& points, uint8_t r, uint8_t g, uint8_t b)
{
    for (size_t i = 1; i < points.size(); i++)
        line(points[i - 1].first, points[i - 1].second, points[i].first, points[i].second, r, g, b);
}

void Canvas::grid(double x0, double y0, double x1, double y1)
{
    for (int i = 1; i <= 5; i++) {
        line(x0 + (x1 - x0) * i / 5, y0, x0 + (x1 - x0) * i / 5, y1, 220, 220, 220);
        line(x0, y0 + (y1 - y0) * i / 5, x1, y0 + (y1 - y0) * i / 5, 220, 220, 220);
    }
    line(x0, y0, x1, y0);
    line(x0, y0, x0, y1);
}

static uint32_t crc32(const uint8_t* data, size_t n, uint32_t crc = 0)
{
    crc = ~crc;
    for (size_t i = 0; i < n; i++) {
        crc ^= data[i];
        for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u)));
    }
    return ~crc;
}

static void put32(std::vector<uint8_t>& out, uint32_t v)
{
    for (int s = 24; s >= 0; s -= 8) out.push_back(uint8_t(v >> s));
}

static void chunk(std::vector<uint8_t>& out, const char* type, const std::vector<uint8_t>& data)
{
    put32(out, uint32_t(data.size()));
    size_t start = out.size();
    out.insert(out.end(), type, type + 4);
    out.insert(out.end(), data.begin(), data.end());
    put32(out, crc32(&out[start], out.size() - start));
}

// PNG with its image data in stored (uncompressed) deflate blocks.
std::vector<uint8_t> Canvas::png() const
{
    std::vector<uint8_t> raw;
    raw.reserve(size_t(height) * (width * 3 + 1));
    for (int y = 0; y < height; y++) {
        raw.push_back(0);
        raw.insert(raw.end(), rgb.begin() + size_t(y) * width * 3, rgb.begin() + size_t(y + 1) * width * 3);
    }
    std::vector<uint8_t> z{0x78, 0x01};
    uint32_t a = 1, b = 0;
    for (uint8_t c : raw) { a = (a + c) % 65521; b = (b + a) % 65521; }
    for (size_t pos = 0; pos < raw.size() || pos == 0; pos += 65535) {
        size_t len = std::min<size_t>(65535, raw.size() - pos);
        z.push_back(pos + len >= raw.size() ? 1 : 0);
        z.push_back(uint8_t(len)); z.push_back(uint8_t(len >> 8));
        z.push_back(uint8_t(~len)); z.push_back(uint8_t(~len >> 8));
        z.insert(z.end(), raw.begin() + pos, raw.begin() + pos + len);
        if (raw.empty()) break;
    }
    put32(z, (b << 16) | a);
    std::vector<uint8_t> out{0x89, 'P', 'N', 'G', '\r', '\n', 0x1A, '\n'};
    std::vector<uint8_t> ihdr;
    put32(ihdr, uint32_t(width)); put32(ihdr, uint32_t(height));
    ihdr.insert(ihdr.end(), {8, 2, 0, 0, 0});
    chunk(out, "IHDR", ihdr);
    chunk(out, "IDAT", z);
    chunk(out, "IEND", {});
    return out;
}

// 24-bit bottom-up BMP.
std::vector<uint8_t> Canvas::bmp() const
{
    uint32_t row = (uint32_t(width) * 3 + 3) & ~3u;
    uint32_t size = 54 + row * height;
    std::vector<uint8_t> out(size, 0);
    auto le = [&](size_t at, uint32_t v, int bytes) { for (int i = 0; i < bytes; i++) out[at + i] = uint8_t(v >> (8 * i)); };
    out[0] = 'B'; out[1] = 'M';
    le(2, size, 4); le(10, 54, 4); le(14, 40, 4); le(18, width, 4); le(22, height, 4);
    le(26, 1, 2); le(28, 24, 2); le(34, row * height, 4);
    for (int y = 0; y < height; y++)
        for (int x = 0; x < width; x++) {
            const uint8_t* p = &rgb[(size_t(y) * width + x) * 3];
            uint8_t* q = &out[54 + size_t(height - 1 - y) * row + x * 3];
            q[0] = p[2]; q[1] = p[1]; q[2] = p[0];
        }
    return out;
}

void hand_out(const std::vector<uint8_t>& bytes, void** buf, int* size)
{
#ifdef _WIN32
    // The program frees it with msvcrt.dll's free, so it comes from msvcrt.dll's malloc, not the UCRT's.
    static auto alloc = reinterpret_cast<void*(__cdecl*)(size_t)>(GetProcAddress(LoadLibraryA("msvcrt.dll"), "malloc"));
#else
    auto alloc = &std::malloc;
#endif
    void* out = alloc(bytes.size() ? bytes.size() : 1);
    if (!bytes.empty()) std::memcpy(out, bytes.data(), bytes.size());
    *buf = out;
    *size = static_cast<int>(bytes.size());
}
