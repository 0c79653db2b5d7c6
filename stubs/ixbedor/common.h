// Stand-in for the maker's native library ixbedor.win64.dll: helpers shared by its entry points.
#pragma once
#include <cstdint>
#include <functional>
#include <string>
#include <vector>
#include <nlohmann/json.hpp>

using json = nlohmann::json;

#ifdef _WIN32
#define IXB_API extern "C" __declspec(dllexport)
#else
#define IXB_API extern "C" __attribute__((visibility("default")))
#endif

// Parses the first complete JSON value of a request that is not NUL-terminated.
json read_request(const unsigned char* request);
// mallocs the UTF-8 text of the answer, stores the pointer in *response, returns its length in bytes.
int respond(const json& answer, char** response);
// {"Success": ok, "Message": message}
json base(bool ok, const std::string& message = "");
// The data file of a load call as JSON, or null with a message when it is missing or unreadable.
json load_data_file(const std::string& path, std::string& message);
// A number from a JSON number or numeric string; fallback when absent or not numeric.
double num(const json& j, const char* key, double fallback = 0);
std::string str(const json& j, const char* key, const std::string& fallback = "");
// v with that many decimals.
std::string fmt(double v, int decimals = 2);

// Reference air density (kg/m³) of the data; A-weighting of the octave bands 63..8000 Hz.
extern const double RHO0, A_WEIGHT[8];
// Linear interpolation over the points, xy giving a point's (x, y), x rising; NaN outside them.
double interpolate(const json& points, double x, const std::function<std::pair<double, double>(const json&)>& xy);
// The root of f, falling through zero between lo and hi, by bisection; NaN when f(lo) < 0 or f(hi) > 0.
double bisect(const std::function<double(double)>& f, double lo, double hi);

// A white RGB picture with plain line drawing, written out as PNG or BMP.
struct Canvas {
    int width, height;
    std::vector<uint8_t> rgb;
    Canvas(int w, int h);
    void pixel(int x, int y, uint8_t r, uint8_t g, uint8_t b);
    void line(double x0, double y0, double x1, double y1, uint8_t r = 0, uint8_t g = 0, uint8_t b = 0);
    void polyline(const std::vector<std::pair<double, double>>& points, uint8_t r = 0, uint8_t g = 0, uint8_t b = 0);
    // A light 5 x 5 grid and black axes over the plot from its origin (x0, y0) to (x1, y1), in pixels.
    void grid(double x0, double y0, double x1, double y1);
    std::vector<uint8_t> png() const;
    std::vector<uint8_t> bmp() const;
};
// mallocs a copy of the bytes for the caller, which releases it with msvcrt.dll's free.
void hand_out(const std::vector<uint8_t>& bytes, void** buf, int* size);
