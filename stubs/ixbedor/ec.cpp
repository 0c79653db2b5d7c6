// Stand-in for the maker's native library ixbedor.win64.dll (EC entry points): loads the stand-in's
// own EC fan data (data/ec.json) and selects and draws from it with plain fan-law formulas.
// The data give each model's curve at its rated speed and 1.2 kg/m³ (Q m³/s, Ps Pa, input power W,
// current A). A fan runs at the speed where its curve, scaled by the fan laws (Q ∝ n, P ∝ n²·ρ,
// power ∝ n³·ρ), passes through the requested point on the system curve P = k·Q².
#include "common.h"
#include <algorithm>
#include <cmath>
#include <filesystem>
#include <fstream>

static json data; // the loaded EC data, null until EC_Load succeeds

static const char* BANDS[] = {"Hz63", "Hz125", "Hz250", "Hz500", "Hz1000", "Hz2000", "Hz4000", "Hz8000"};

// Linear interpolation of a point field over Q along the rated curve; NaN outside it.
static double at(const json& points, double q, const char* key)
{
    return interpolate(points, q, [key](const json& p) { return std::make_pair(num(p, "Q"), num(p, key)); });
}

// Flow to m³/s and pressure to Pa from the units of UnitHelper; NaN for an unknown unit.
static double flow_si(double v, const std::string& unit)
{
    if (unit == "m³/h") return v / 3600;
    if (unit == "m³/s") return v;
    if (unit == "l/s") return v / 1000;
    if (unit == "cfm") return v * 60 / 35.3357 / 3600;
    return NAN;
}

static double pressure_si(double v, const std::string& unit)
{
    if (unit == "Pa") return v;
    if (unit == "mmH2O") return v * 9.8067;
    if (unit == "kgf/cm2") return v * 98067;
    if (unit == "inH2O") return v * 249.09;
    return NAN;
}

static double velocity_pressure(const json& model, double q, double rho)
{
    double v = q / num(model, "OutletArea", 1);
    return rho / 2 * v * v;
}

// Octave bands shifted by offset dB, with LwA (A-weighted energy sum).
static json noise(const json& bands, double offset)
{
    json n = json::object();
    double lwa = 0;
    for (int i = 0; i < 8 && i < int(bands.size()); i++) {
        double l = bands[i].get<double>() + offset;
        n[BANDS[i]] = l;
        lwa += std::pow(10, (l + A_WEIGHT[i]) / 10);
    }
    n["LwA"] = 10 * std::log10(lwa);
    return n;
}

// The speed ratio n/n0 at which the model passes through (q, p) (p static, or total when total is
// set) at density rho, and the rated-speed flow q1 of that point on the system curve. False when
// the system curve does not meet the rated curve.
static bool speed_ratio(const json& model, double q, double p, bool total, double rho, double& r, double& q1)
{
    const json& pts = model["Points"];
    if (pts.size() < 2 || q <= 0 || p <= 0) return false;
    double k = p / (q * q);
    auto f = [&](double x) {
        return rho / RHO0 * at(pts, x, "Ps") + (total ? velocity_pressure(model, x, rho) : 0) - k * x * x;
    };
    q1 = bisect(f, num(pts.front(), "Q"), num(pts.back(), "Q"));
    if (!(q1 > 0)) return false;
    r = q / q1;
    return true;
}

// A TestPoint of the model at flow q (m³/s) on the curve scaled to speed ratio r and density rho.
static json test_point(const json& model, double q, double r, double rho, bool withNoise)
{
    const json& pts = model["Points"];
    // q / r lies on the rated curve; the clamp only absorbs rounding at its ends.
    double q0 = std::min(std::max(q / r, num(pts.front(), "Q")), num(pts.back(), "Q")), d = rho / RHO0;
    double ps = d * r * r * at(pts, q0, "Ps");
    double pv = velocity_pressure(model, q, rho);
    double w = d * r * r * r * at(pts, q0, "W");
    double current = d * r * r * r * at(pts, q0, "I");
    json point = {{"Q", q}, {"Ps", ps}, {"Pv", pv}, {"Pt", ps + pv}, {"Wcmi", w / 1000},
                  {"ntcmi", w > 0 ? q * (ps + pv) / w * 100 : 0}, {"nscmi", w > 0 ? q * ps / w * 100 : 0},
                  {"I", current}, {"N", int(std::lround(num(model, "RatedSpeed") * r))}};
    if (withNoise) {
        double speedDb = 50 * std::log10(r);
        double spl = 10 * std::log10(4 * 3.14159265358979 * std::pow(num(data, "SplDistance", 1), 2));
        point["In_SWL"] = noise(model["InSWL"], speedDb);
        point["Out_SWL"] = noise(model["OutSWL"], speedDb);
        point["In_SPL"] = noise(model["InSWL"], speedDb - spl);
        point["Out_SPL"] = noise(model["OutSWL"], speedDb - spl);
    }
    return point;
}

// The model as the C# FanModel reads it, with the name of its series as OtherParams["Series"].
static json fan_model(const json& model, const std::string& series)
{
    json out = model;
    for (const char* key : {"OutletArea", "InSWL", "OutSWL", "Points"}) out.erase(key);
    out["OtherParams"]["Series"] = series;
    return out;
}

// The operating point of the model at (q, p), or null when it needs a speed above its rated speed
// or below the lowest speed it can run at.
static json operate(const json& model, double q, double p, bool total, double rho, double& r)
{
    double q1;
    if (!speed_ratio(model, q, p, total, rho, r, q1)) return nullptr;
    if (r > 1 + 1e-9 || r < num(data, "MinSpeedRatio", 0.2)) return nullptr;
    return test_point(model, q, r, rho, true);
}

static const json* find_model(const std::string& name)
{
    if (data.is_null()) return nullptr;
    for (const json& series : data["Series"])
        for (const json& model : series["Models"])
            if (str(model, "Name") == name) return &model;
    return nullptr;
}

IXB_API int EC_Load(const unsigned char* request, char** response)
{
    json req = read_request(request);
    std::string message;
    data = load_data_file(str(req, "DataFileName"), message);
    if (!data.is_null() && !(data.contains("Series") && data["Series"].is_array())) {
        message = "Data file holds no EC series: " + str(req, "DataFileName");
        data = nullptr;
    }
    return respond(base(!data.is_null(), message), response);
}

IXB_API int EC_Selection(const unsigned char* request, char** response)
{
    json req = read_request(request);
    auto fail = [&](const std::string& message) {
        return respond(json{{"Base", base(false, message)}, {"Items", json::array()}}, response);
    };
    if (data.is_null()) return fail("No EC data loaded.");
    std::string qUnit = str(req, "QUnit", "m³/h"), pUnit = str(req, "PsOrPtUnit", "Pa");
    double q = flow_si(num(req, "Q"), qUnit), p = pressure_si(num(req, "P"), pUnit);
    if (std::isnan(q)) return fail("Unknown flow unit: " + qUnit);
    if (std::isnan(p)) return fail("Unknown pressure unit: " + pUnit);
    if (q <= 0 || p <= 0) return fail("Flow and pressure must be above zero.");
    double rho = num(req, "Density", RHO0);
    if (rho <= 0) rho = RHO0;
    bool total = str(req, "PressureType", "Ps") == "Pt";
    bool wall = req.contains("IsWall") && req["IsWall"].is_boolean() && req["IsWall"].get<bool>();
    double spaceWidth = num(req, "SpaceWidth"), spaceHeight = num(req, "SpaceHeight");
    if (wall && (spaceWidth <= 0 || spaceHeight <= 0)) return fail("A fan wall needs the width and height of its space.");

    std::vector<std::string> wanted;
    std::string names = str(req, "SeriesName"), modelName = str(req, "ModelName");
    for (size_t start = 0; start <= names.size();) {
        size_t end = names.find(',', start);
        if (end == std::string::npos) end = names.size();
        std::string name = names.substr(start, end - start);
        name.erase(0, name.find_first_not_of(' '));
        name.erase(name.find_last_not_of(' ') + 1);
        if (!name.empty()) wanted.push_back(name);
        start = end + 1;
    }

    json items = json::array();
    int searched = 0;
    for (const json& series : data["Series"]) {
        std::string seriesName = str(series, "Name");
        if (modelName.empty() && !wanted.empty() && std::find(wanted.begin(), wanted.end(), seriesName) == wanted.end()) continue;
        for (const json& model : series["Models"]) {
            if (!modelName.empty() && str(model, "Name") != modelName) continue;
            searched++;
            // A single fan is a 1 x 1 layout; a wall takes the smallest count h x v whose panels fit the space.
            int hMax = 1, vMax = 1;
            if (wall) {
                double panel = num(model, "PanelWidth");
                if (panel <= 0) continue;
                hMax = int(spaceWidth / panel);
                vMax = int(spaceHeight / panel);
            }
            for (int count = 1; count <= hMax * vMax; count++) {
                int h = 0, v = 0;
                for (int vv = 1; vv <= vMax; vv++)
                    if (count % vv == 0 && count / vv <= hMax && (h == 0 || std::abs(count / vv - vv) < std::abs(h - v))) {
                        h = count / vv;
                        v = vv;
                    }
                if (h == 0) continue;
                double r;
                json point = operate(model, q / count, p, total, rho, r);
                if (point.is_null()) continue;
                items.push_back({{"Model", fan_model(model, seriesName)}, {"OperatingPoint", point}, {"FanType", str(series, "FanType")},
                                 {"ControlVoltage", 10 * r}, {"Count", count}, {"HorizontalCount", h}, {"VerticalCount", v}});
                break;
            }
        }
    }
    if (searched == 0) return fail(modelName.empty() ? "No EC model in the series " + names + "." : "No EC model named " + modelName + ".");
    if (items.empty())
        return fail("No EC fan reaches " + fmt(num(req, "Q")) + " " + qUnit + " at " + fmt(num(req, "P")) + " " + pUnit +
                    (wall ? " within " + fmt(spaceWidth) + " x " + fmt(spaceHeight) + " mm" : "") + ".");
    return respond(json{{"Base", base(true)}, {"Items", items}}, response);
}

// A value range from 0 to a round number above v.
static double round_up(double v)
{
    if (v <= 0) return 1;
    double e = std::pow(10, std::floor(std::log10(v)));
    for (double m : {1.0, 2.0, 2.5, 5.0, 10.0})
        if (m * e >= v) return m * e;
    return 10 * e;
}

// Draws the curve picture of the request; the answer holds the plot geometry (X in m³/h, Y in Pa,
// or in A for CurveType "IQ").
static json draw(const json& req, std::vector<uint8_t>& png)
{
    const double left = 60, right = 20, top = 20, bottom = 40;
    int width = int(num(req, "Width")), height = int(num(req, "Height"));
    std::string name = str(req, "ModelName"), type = str(req, "CurveType", "PQ");
    if (data.is_null()) return {{"Base", base(false, "No EC data loaded.")}};
    const json* found = find_model(name);
    if (!found) return {{"Base", base(false, "No EC model named " + name + ".")}};
    if (width <= left + right || height <= top + bottom) return {{"Base", base(false, "The picture is too small to draw.")}};
    const json& model = *found;
    const json& pts = model["Points"];
    double rho = num(req, "Density", RHO0);
    if (rho <= 0) rho = RHO0;
    double q = num(req, "Q"), p = num(req, "P");
    double r = 0, q1 = 0;
    bool running = speed_ratio(model, q, p, false, rho, r, q1) && r <= 1 + 1e-9 && r >= num(data, "MinSpeedRatio", 0.2);
    const char* key = type == "IQ" ? "I" : "Ps";

    // The rated curve and the curve at the operating speed, in m³/h against Pa (or A).
    auto curve = [&](double ratio, const char* field) {
        std::vector<std::pair<double, double>> line;
        double exponent = std::string(field) == "Ps" ? 2 : 3;
        for (const json& pt : pts) line.push_back({num(pt, "Q") * ratio * 3600, rho / RHO0 * std::pow(ratio, exponent) * num(pt, field)});
        return line;
    };
    std::vector<std::pair<double, double>> rated = curve(1, key);
    double xMax = q * 3600, yMax = type == "IQ" ? (running ? test_point(model, q, r, rho, false)["I"].get<double>() : 0) : p;
    for (auto& pt : rated) {
        xMax = std::max(xMax, pt.first);
        yMax = std::max(yMax, pt.second);
    }
    xMax = round_up(xMax);
    yMax = round_up(yMax);
    double xMin = 0, yMin = 0;
    Canvas canvas(width, height);
    auto px = [&](double x) { return left + (x - xMin) / (xMax - xMin) * (width - left - right); };
    auto py = [&](double y) { return height - bottom - (y - yMin) / (yMax - yMin) * (height - top - bottom); };
    auto plot = [&](const std::vector<std::pair<double, double>>& line, double scale, uint8_t cr, uint8_t cg, uint8_t cb) {
        std::vector<std::pair<double, double>> pixels;
        for (auto& pt : line) pixels.push_back({px(pt.first), py(pt.second * scale)});
        canvas.polyline(pixels, cr, cg, cb);
        for (auto& pt : pixels) pt.second += 1;
        canvas.polyline(pixels, cr, cg, cb);
    };
    canvas.grid(px(0), py(0), px(xMax), py(yMax));

    plot(rated, 1, 150, 150, 150);
    if (type == "Mix") {
        // Power and current share the pressure axis, each scaled to its own largest value.
        for (const char* field : {"W", "I"}) {
            double most = 0;
            for (auto& pt : curve(1, field)) most = std::max(most, pt.second);
            bool power = std::string(field) == "W";
            plot(curve(running ? r : 1, field), most > 0 ? yMax / most : 0, power ? 230 : 0, power ? 120 : 150, 0);
        }
    }
    if (running) plot(curve(r, key), 1, 0, 70, 220);
    if (q > 0 && p > 0) {
        double y = type == "IQ" ? (running ? test_point(model, q, r, rho, false)["I"].get<double>() : 0) : p;
        if (type != "IQ") {
            std::vector<std::pair<double, double>> system;
            for (int i = 0; i <= 50; i++) {
                double x = xMax * i / 50;
                double sy = p * (x / (q * 3600)) * (x / (q * 3600));
                if (sy > yMax) break;
                system.push_back({x, sy});
            }
            plot(system, 1, 120, 170, 120);
        }
        double cx = px(q * 3600), cy = py(y);
        canvas.line(cx - 6, cy - 6, cx + 6, cy + 6, 220, 0, 0);
        canvas.line(cx - 6, cy + 6, cx + 6, cy - 6, 220, 0, 0);
    }
    png = canvas.png();
    return {{"Base", base(true)}, {"LeftSpace", left}, {"RightSpace", right}, {"TopSpace", top}, {"BottomSpace", bottom},
            {"Width", width}, {"Height", height}, {"Xmin", xMin}, {"Xmax", xMax}, {"Ymin", yMin}, {"Ymax", yMax}};
}

IXB_API int EC_DrawCurveBytes(const unsigned char* request, char** response, void** buf, int* size)
{
    std::vector<uint8_t> png;
    json answer = draw(read_request(request), png);
    if (answer["Base"]["Success"].get<bool>()) {
        hand_out(png, buf, size);
    } else {
        *buf = nullptr;
        *size = 0;
    }
    return respond(answer, response);
}

IXB_API int EC_DrawCurve(const unsigned char* request, char** response)
{
    json req = read_request(request);
    std::vector<uint8_t> png;
    json answer = draw(req, png);
    if (answer["Base"]["Success"].get<bool>()) {
        std::ofstream out(std::filesystem::u8path(str(req, "FileName")), std::ios::binary);
        out.write(reinterpret_cast<const char*>(png.data()), std::streamsize(png.size()));
        if (!out) answer["Base"] = base(false, "Cannot write the picture to " + str(req, "FileName"));
    }
    return respond(answer, response);
}
