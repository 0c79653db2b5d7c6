// Stand-in for the maker's native library ixbedor.win64.dll (AC entry points): loads the stand-in's
// own AC fan data (data/ac.json) and selects belt ("0"), direct ("1"), axial ("2") and pipe ("3")
// fans, their motors, accessories, belt pulleys, outlets and outline dimensions from it with plain
// formulas. Each model's Points are [flow m³/h, total pressure Pa, shaft power kW] at its
// RatedSpeed and 1.2 kg/m³. A fan meets a request where the system curve P = k·Q² through the
// requested point meets its curve scaled by the fan laws (Q ∝ n, P ∝ n²·ρ, power ∝ n³·ρ).
#include "common.h"
#include <algorithm>
#include <cmath>
#include <filesystem>
#include <fstream>
#include <map>
#include <sstream>

static json ac; // the loaded AC data, null until AC_Load succeeds

static const double PI = 3.14159265358979323846;
static const double BELT_EFFICIENCY = 0.95; // belt drives: motor power covers shaft power / this
static const double COS_PHI = 0.82, MOTOR_EFFICIENCY = 0.85;

static std::vector<std::string> split(const std::string& s, char sep)
{
    std::vector<std::string> out;
    std::stringstream in(s);
    std::string part;
    while (std::getline(in, part, sep)) {
        size_t a = part.find_first_not_of(" \t"), b = part.find_last_not_of(" \t");
        if (a != std::string::npos) out.push_back(part.substr(a, b - a + 1));
    }
    return out;
}

static const json& params(const json& req)
{
    static const json empty = json::object();
    return req.is_object() && req.contains("Parameters") && req["Parameters"].is_object() ? req["Parameters"] : empty;
}

// The array member key of j by reference (the data outlive the pointers taken into them).
static const json& list(const json& j, const char* key)
{
    static const json none = json::array();
    return j.is_object() && j.contains(key) && j[key].is_array() ? j[key] : none;
}

static int fail(const std::string& message, char** response, json answer = json::object())
{
    answer["Base"] = base(false, message);
    return respond(answer, response);
}

struct ModelRef {
    std::string series, sub;
    const json* model;
};

static std::vector<ModelRef> models()
{
    std::vector<ModelRef> out;
    if (!ac.is_object()) return out;
    for (const json& s : list(ac, "Series"))
        for (const json& sub : list(s, "SubSeries"))
            for (const json& m : list(sub, "Models"))
                out.push_back({str(s, "Name"), str(sub, "Name"), &m});
    return out;
}

static const ModelRef* find_model(const std::vector<ModelRef>& all, const std::string& name)
{
    for (const ModelRef& m : all)
        if (str(*m.model, "ModelName") == name || str(*m.model, "FullName") == name) return &m;
    return nullptr;
}

// Linear interpolation of column c of the points over flow; NaN outside the curve.
static double at(const json& pts, double q, int c)
{
    return interpolate(pts, q, [c](const json& p) { return std::make_pair(p[0].get<double>(), p[c].get<double>()); });
}

static double dynamic_pressure(double q, double area, double rho)
{
    double v = q / 3600 / area;
    return rho / 2 * v * v;
}

// The rated-speed flow where the system curve through (q, p) meets the rated curve at density
// rho (p static when ps); NaN when they do not meet on the curve.
static double meet_rated(const json& m, double q, double p, bool ps, double rho)
{
    const json& pts = m["Points"];
    double k = p / (q * q), area = num(m, "OutletArea", 1);
    auto f = [&](double x) {
        return at(pts, x, 1) * rho / RHO0 - (ps ? dynamic_pressure(x, area, rho) : 0) - k * x * x;
    };
    if (pts.size() < 2) return NAN;
    return bisect(f, pts[0][0].get<double>(), pts[pts.size() - 1][0].get<double>());
}

// Motor safety coefficient: the user's when set, else by shaft power.
static double safety(double shaft, double userCoff)
{
    if (userCoff > 0) return userCoff;
    if (shaft <= 0.5) return 1.5;
    if (shaft <= 1) return 1.4;
    if (shaft <= 2) return 1.3;
    if (shaft <= 5) return 1.2;
    return 1.15;
}

static double required_power(double shaft, double coff, const std::string& mode)
{
    return shaft * coff / (mode == "0" ? BELT_EFFICIENCY : 1);
}

static std::string default_brand(const std::string& type)
{
    return str(ac.value("DefaultBrandCodes", json::object()), type.c_str());
}

static std::string motor_specs(const json& motor)
{
    return str(motor, "TypeCode") + "-" + str(motor, "FrameSize") + "-" + str(motor, "Pole") + " " + str(motor, "Power") + "kW";
}

static double motor_speed(const json& motor, bool hz60)
{
    return num(motor, "Speed") * (hz60 ? 1.2 : 1);
}

static double current(double kw, double volt, bool singlePhase)
{
    return kw * 1000 / ((singlePhase ? 1 : std::sqrt(3.0)) * volt * COS_PHI * MOTOR_EFFICIENCY);
}

// The smallest motor of the type, brand (the default brand when empty or absent) and poles whose
// power covers need; null when none does.
static const json* pick_motor(const std::string& type, std::string brand, int pole, double need)
{
    const json* best = nullptr;
    for (int pass = 0; pass < 2 && !best; pass++, brand = default_brand(type))
        for (const json& mo : list(ac, "Motors"))
            if (str(mo, "TypeCode") == type && str(mo, "Brand") == brand && int(num(mo, "Pole")) == pole && num(mo, "Power") >= need - 1e-9
                && (!best || num(mo, "Power") < num(*best, "Power")))
                best = &mo;
    return best;
}

struct Duty {
    double flow = 0, pres = 0, density = RHO0, spdMax = 110, userCoff = 0, threeVolt = 380, singleVolt = 220;
    bool ps = false, hz60 = false;
    std::string brand;
};

// Copies the catalogue fields of the model that the result rows carry.
static void copy_fields(const json& m, json& item)
{
    for (const char* k : {"ModelName", "FullName", "SelectionMode", "CatergoryName", "CatergoryCode", "SubType", "FanModelPartNames",
                          "ImplDiam", "MaxSpeed", "Weight", "BaseWeight", "MinTempture", "MaxTempture", "MinWindSpeed",
                          "MaxWindSpeed", "DefaultMotorTypeCode", "DefaultCenterDistance", "LaminaCount", "StructuralSchemeName"})
        if (m.contains(k)) item[k] = m[k].is_string() ? m[k] : json(m[k].dump());
}

// The result row of model m for the duty, or false with the reason it does not fit.
static bool evaluate(const ModelRef& ref, const Duty& d, json& item, std::string& why)
{
    const json& m = *ref.model;
    const std::string mode = str(m, "SelectionMode");
    double n0 = num(m, "RatedSpeed"), area = num(m, "OutletArea", 1);
    double q0 = meet_rated(m, d.flow, d.pres, d.ps, d.density);
    if (std::isnan(q0)) { why = "the system curve does not meet the fan curve"; return false; }
    double nReq = n0 * d.flow / q0, n;
    if (mode == "0") {
        n = nReq;
        if (n < num(m, "MinSpeed") || n > num(m, "MaxSpeed")) { why = "speed " + fmt(n, 0) + " r/min outside the model's limits"; return false; }
    } else {
        n = n0 * (d.hz60 ? 1.2 : 1); // fixed motor speed
        if (n < nReq || n > nReq * d.spdMax / 100 || n > num(m, "MaxSpeed")) {
            why = "fixed speed " + fmt(n, 0) + " r/min does not meet the required " + fmt(nReq, 0) + " r/min";
            return false;
        }
    }
    const json& pts = m["Points"];
    double s = n / n0, rhoF = d.density / RHO0;
    double q = q0 * s;
    double pt = at(pts, q0, 1) * s * s * rhoF;
    double pw = at(pts, q0, 2) * s * s * s * rhoF;
    double pd = dynamic_pressure(q, area, d.density);
    double psv = pt - pd;
    double teff = q / 3600 * pt / (pw * 1000) * 100, seff = q / 3600 * psv / (pw * 1000) * 100;
    double coff = safety(pw, d.userCoff);
    int pole = int(num(m, "Pole"));
    const json* motor = pick_motor(str(m, "DefaultMotorTypeCode"), d.brand, pole, required_power(pw, coff, mode));
    if (!motor) { why = "no motor covers " + fmt(pw) + " kW"; return false; }
    double ultimate = 0;
    json curve = json::array();
    for (const json& p : pts) {
        double cq = p[0].get<double>() * s, cp = p[1].get<double>() * s * s * rhoF, cw = p[2].get<double>() * s * s * s * rhoF;
        ultimate = std::max(ultimate, cw);
        curve.push_back({std::round(cq * 10) / 10, std::round(cp * 10) / 10, std::round(cw * 10000) / 10000});
    }
    bool single = mode == "3";
    double volt = single ? d.singleVolt : d.threeVolt;

    item = json::object();
    copy_fields(m, item);
    item["SeriesName"] = ref.sub;
    item["Price"] = num(m, "Price");
    item["IsDoubleSpeed"] = "false";
    item["AirVolume"] = fmt(q);
    item["NormalSpeedFlow"] = fmt(q0);
    item["TotalPressure"] = fmt(pt);
    item["StaticPressure"] = fmt(psv);
    item["DynamicPressure"] = fmt(pd);
    item["FanSpeed"] = fmt(n, 1);
    item["OutVelocity"] = fmt(q / 3600 / area);
    item["InnerPower"] = fmt(pw, 3);
    item["UltimateAbsorptionPower"] = fmt(ultimate, 3);
    item["TEFF"] = fmt(teff);
    item["SEFF"] = fmt(seff);
    item["MotorSafeCoff"] = fmt(coff);
    item["MotorPower"] = item["RecommendPower"] = str(*motor, "Power");
    item["MotorName"] = str(*motor, "FrameSize");
    item["Pole"] = std::to_string(pole);
    item["Volt"] = fmt(volt, 0);
    item["RatedCurrent"] = fmt(current(num(*motor, "Power"), volt, single));
    item["Current"] = fmt(current(pw, volt, single));
    item["ElectricalCharacteristics"] = fmt(volt, 0) + "V/" + (single ? "1" : "3") + "Ph/" + (d.hz60 ? "60" : "50") + "Hz";

    // Sound power from the model's specific sound level, spread over the octave bands.
    double lw = num(m, "SpecificSound") + 10 * std::log10(q) + 20 * std::log10(pt), sumA = 0;
    const json& spectrum = list(ac, "NoiseSpectrum");
    for (int i = 0; i < 8 && i < int(spectrum.size()); i++) {
        double b = lw + spectrum[i].get<double>(), ba = b + A_WEIGHT[i];
        item["dB_" + std::to_string(i + 1)] = fmt(b, 1);
        item["dBA_" + std::to_string(i + 1)] = fmt(ba, 1);
        sumA += std::pow(10, ba / 10);
    }
    double dba = 10 * std::log10(sumA);
    item["dBA"] = item["FanNoise"] = fmt(dba, 1);
    item["LpA"] = fmt(dba - 8, 1); // 1 m, hemispherical: 10·lg(2π) ≈ 8 dB
    item["NormalSdBA"] = fmt(dba - 10 * std::log10(q / 3600 * pt * pt), 1);

    item["CurveParameters"] = json{{"Speed", n}, {"Density", d.density}, {"OutletArea", area}, {"Points", curve}}.dump();
    return true;
}

static Duty duty_of(const json& p)
{
    Duty d;
    d.density = num(p, "AirDensity", RHO0);
    if (d.density <= 0) d.density = RHO0;
    d.spdMax = num(p, "dbMotorSpdMax", 110);
    d.hz60 = str(p, "HzDataType1", "0") == "1";
    if (str(p, "UserSetMotorSafeCoff") == "true") d.userCoff = num(p, "MotorSafeCoff");
    d.threeVolt = num(p, "ThreePower", 380);
    d.singleVolt = num(p, "SinglePower", 220);
    return d;
}

IXB_API int AC_Load(const unsigned char* request, char** response)
{
    json req = read_request(request);
    std::string message;
    json data = load_data_file(str(req, "DataFileName"), message);
    if (data.is_null()) return respond(base(false, message), response);
    if (!data.contains("Series") || !data["Series"].is_array()) return respond(base(false, "Data file has no series"), response);
    ac = data;
    return respond(base(true), response);
}

IXB_API int GetMenu(const unsigned char*, char** response)
{
    if (!ac.is_object()) return fail("AC data not loaded", response);
    json series = json::object();
    for (const json& s : ac["Series"]) {
        json subs = json::array();
        for (const json& sub : list(s, "SubSeries")) subs.push_back(str(sub, "Name"));
        series[str(s, "Name")] = subs;
    }
    return respond(json{{"Base", base(true)}, {"Series", series}}, response);
}

IXB_API int AC_Selection(const unsigned char* request, char** response)
{
    json empty{{"Items", json::array()}};
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response, empty);
    Duty d = duty_of(p);
    d.flow = num(p, "Flow");
    d.pres = num(p, "Pres");
    d.ps = str(p, "PresType") == "1";
    if (d.flow <= 0 || d.pres <= 0) return fail("Flow and pressure must be positive", response, empty);
    std::vector<std::string> names = split(str(p, "SeriesNames"), ',');
    std::vector<ModelRef> chosen;
    for (const ModelRef& m : models())
        if (std::find(names.begin(), names.end(), m.series) != names.end() || std::find(names.begin(), names.end(), m.sub) != names.end())
            chosen.push_back(m);
    if (chosen.empty()) return fail("No fan series chosen", response, empty);
    json items = json::array();
    std::string why;
    for (const ModelRef& m : chosen) {
        json item;
        if (evaluate(m, d, item, why)) items.push_back(json{{"Datas", item}});
    }
    if (items.empty()) return fail("No fan of the chosen series meets " + fmt(d.flow) + " m³/h at " + fmt(d.pres) + " Pa", response, empty);
    std::stable_sort(items.begin(), items.end(), [](const json& a, const json& b) { return num(a["Datas"], "TEFF") > num(b["Datas"], "TEFF"); });
    return respond(json{{"Base", base(true)}, {"Items", items}}, response);
}

IXB_API int AC_SmartSelection(const unsigned char* request, char** response)
{
    json empty{{"Items", json::array()}};
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response, empty);
    Duty d = duty_of(p);
    d.flow = num(p, "Design_Flow");
    double pt = num(p, "Design_TPress"), ps = num(p, "Design_SPress");
    d.ps = pt <= 0;
    d.pres = d.ps ? ps : pt;
    d.brand = str(p, "Design_MotorBrand");
    if (d.flow <= 0 || d.pres <= 0) return fail("The row has no design flow and pressure", response, empty);
    std::vector<std::string> names = split(str(p, "Design_Series"), ',');
    std::string only = str(p, "Design_FanModel");
    double ei = num(p, "efficiencyIndex", 5), ni = num(p, "noiseIndex", 5), oi = num(p, "outVelocityIndex", 5);
    json best;
    double bestScore = -1e300;
    std::string why;
    for (const ModelRef& m : models()) {
        if (!names.empty() && std::find(names.begin(), names.end(), m.series) == names.end() && std::find(names.begin(), names.end(), m.sub) == names.end()) continue;
        if (!only.empty() && str(*m.model, "ModelName") != only && str(*m.model, "FullName") != only) continue;
        json item;
        if (!evaluate(m, d, item, why)) continue;
        // Weighted by the row's priorities: efficiency up, noise and outlet velocity down.
        double score = ei * num(item, "TEFF") / 100 - ni * num(item, "LpA") / 100 - oi * num(item, "OutVelocity") / num(item, "MaxWindSpeed", 20);
        if (score > bestScore) { bestScore = score; best = item; }
    }
    if (best.is_null()) return fail("No fan meets " + fmt(d.flow) + " m³/h at " + fmt(d.pres) + " Pa", response, empty);
    return respond(json{{"Base", base(true)}, {"Items", json::array({json{{"Datas", best}}})}}, response);
}

// Curve picture: pressure (total, or static for YName "SPRES") against flow of each fan.
static bool draw(const json& req, Canvas& canvas, std::string& message)
{
    int w = int(num(req, "Width")), h = int(num(req, "Height"));
    if (w <= 0 || h <= 0) { message = "Width and height must be positive"; return false; }
    json fans = list(req, "Fans");
    if (!fans.is_array() || fans.empty()) { message = "No fan curve to draw"; return false; }
    if (!req.value("MultiCurve", false)) fans = json::array({fans[0]});
    bool ps = str(req, "YName") == "SPRES";
    double density = num(req, "Density");
    std::vector<std::vector<std::pair<double, double>>> curves;
    double xmax = std::max(num(req, "InputX"), num(req, "FactX")), ymax = std::max(num(req, "InputY"), num(req, "FactY"));
    for (const json& f : fans) {
        json c = json::parse(str(f, "CurveParameters"), nullptr, false);
        if (!c.is_object() || !c.contains("Points") || !c["Points"].is_array()) { message = "Unreadable curve parameters"; return false; }
        double rhoF = density > 0 ? density / num(c, "Density", RHO0) : 1;
        std::vector<std::pair<double, double>> pts;
        for (const json& p : c["Points"]) {
            double q = p[0].get<double>(), pr = p[1].get<double>() * rhoF;
            if (ps) pr -= dynamic_pressure(q, num(c, "OutletArea", 1), density > 0 ? density : num(c, "Density", RHO0));
            pts.push_back({q, pr});
            xmax = std::max(xmax, q);
            ymax = std::max(ymax, pr);
        }
        curves.push_back(pts);
    }
    xmax *= 1.1;
    ymax *= 1.1;
    const double left = 50, right = 20, top = 20, bottom = 40;
    auto X = [&](double q) { return left + q / xmax * (w - left - right); };
    auto Y = [&](double p) { return h - bottom - p / ymax * (h - top - bottom); };
    canvas = Canvas(w, h);
    canvas.grid(X(0), Y(0), X(xmax), Y(ymax));
    static const uint8_t palette[][3] = {{0, 0, 255}, {255, 0, 0}, {0, 150, 0}, {200, 120, 0}, {150, 0, 150}, {0, 150, 150}};
    for (size_t i = 0; i < curves.size(); i++) {
        uint8_t rgb[3] = {palette[i % 6][0], palette[i % 6][1], palette[i % 6][2]};
        std::vector<std::string> c = split(str(fans[i], "LineColor"), ',');
        if (c.size() == 3)
            for (int k = 0; k < 3; k++) rgb[k] = uint8_t(std::atoi(c[k].c_str()));
        int lw = std::max(1, int(num(fans[i], "LineWidth", 1)));
        std::vector<std::pair<double, double>> px;
        for (auto& p : curves[i]) px.push_back({X(p.first), Y(p.second)});
        for (int o = 0; o < lw; o++) {
            std::vector<std::pair<double, double>> shifted = px;
            for (auto& p : shifted) p.second += o - lw / 2;
            canvas.polyline(shifted, rgb[0], rgb[1], rgb[2]);
        }
    }
    double ix = num(req, "InputX"), iy = num(req, "InputY"), fx = num(req, "FactX"), fy = num(req, "FactY");
    if (ix > 0 && iy > 0) {
        if (req.value("DrawSystemLine", false)) {
            std::vector<std::pair<double, double>> sys;
            for (int i = 0; i <= 100; i++) {
                double q = xmax * i / 100, p = iy / (ix * ix) * q * q;
                if (p > ymax) break;
                sys.push_back({X(q), Y(p)});
            }
            canvas.polyline(sys, 128, 128, 128);
        }
        canvas.line(X(ix) - 5, Y(iy) - 5, X(ix) + 5, Y(iy) + 5, 255, 0, 0);
        canvas.line(X(ix) - 5, Y(iy) + 5, X(ix) + 5, Y(iy) - 5, 255, 0, 0);
    }
    if (fx > 0 && fy > 0)
        for (int k = -3; k <= 3; k++) canvas.line(X(fx) - 3, Y(fy) + k, X(fx) + 3, Y(fy) + k, 0, 150, 0);
    return true;
}

IXB_API int AC_DrawCurveBytes(const unsigned char* request, char** response, void** buf, int* size)
{
    *buf = nullptr;
    *size = 0;
    Canvas canvas(1, 1);
    std::string message;
    if (!draw(read_request(request), canvas, message)) return respond(base(false, message), response);
    hand_out(canvas.png(), buf, size);
    return respond(base(true), response);
}

IXB_API int AC_DrawCurve(const unsigned char* request, char** response)
{
    json req = read_request(request);
    Canvas canvas(1, 1);
    std::string message, file = str(req, "FileName");
    if (file.empty()) return respond(base(false, "No file name"), response);
    if (!draw(req, canvas, message)) return respond(base(false, message), response);
    std::vector<uint8_t> png = canvas.png();
    std::ofstream out(std::filesystem::u8path(file), std::ios::binary);
    out.write(reinterpret_cast<const char*>(png.data()), std::streamsize(png.size()));
    if (!out) return respond(base(false, "Cannot write " + file), response);
    return respond(base(true), response);
}

IXB_API int AC_MotorAccessory(const unsigned char* request, char** response)
{
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response);
    double shaft = num(p, "InnerPower");
    double need = required_power(shaft, safety(shaft, num(p, "MotorSafeCoff")), str(p, "SelectionMode"));
    std::string pole = str(p, "Pole");
    bool hz60 = str(p, "HzDataType") == "1";
    json items = json::array(), brands = json::object();
    std::map<std::string, size_t> smallest; // type/brand -> index of its smallest covering motor
    for (const json& mo : list(ac, "Motors")) {
        if ((!pole.empty() && str(mo, "Pole") != pole) || num(mo, "Power") < need - 1e-9) continue;
        std::string type = str(mo, "TypeCode"), brand = str(mo, "Brand"), key = type + "/" + brand;
        auto it = smallest.find(key);
        if (it == smallest.end() || num(mo, "Power") < num(items[it->second]["Parameters"], "Power")) smallest[key] = items.size();
        items.push_back(json{{"Parameters", {{"Brand", brand}, {"MotorFrameSize", str(mo, "FrameSize")}, {"Specs", motor_specs(mo)},
            {"TypeCnName", str(mo, "TypeCnName")}, {"TypeCode", type}, {"TypeEnName", str(mo, "TypeEnName")}, {"Weight", str(mo, "Weight")},
            {"IsDefault", ""}, {"MotorSpeed", fmt(motor_speed(mo, hz60), 0)}, {"Power", num(mo, "Power")}}}});
        if (!brands.contains(type) || brand == default_brand(type)) brands[type] = brand;
    }
    if (items.empty()) return fail("No motor covers " + fmt(need) + " kW", response);
    for (auto& s : smallest) items[s.second]["Parameters"]["IsDefault"] = "T";
    for (json& it : items) it["Parameters"].erase("Power");
    return respond(json{{"Base", base(true)}, {"Items", items}, {"DefaultBrandCodes", brands}}, response);
}

IXB_API int AC_OtherAccessory(const unsigned char* request, char** response)
{
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response);
    std::string part = str(p, "FanModelPartNames");
    json items = json::array(), brands = json::object();
    for (json a : list(ac, "Accessories")) {
        if (str(a, "FanModelPartNames") != part) continue;
        a.erase("FanModelPartNames");
        if (!brands.contains(str(a, "TypeCode"))) brands[str(a, "TypeCode")] = str(a, "Brand");
        items.push_back(json{{"Parameters", a}});
    }
    if (items.empty()) return fail("No accessories for " + part, response);
    return respond(json{{"Base", base(true)}, {"Items", items}, {"DefaultBrandCodes", brands}}, response);
}

IXB_API int AC_GetOutletModeInfo(const unsigned char* request, char** response)
{
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response);
    std::string scheme = str(p, "StructuralSchemeName");
    json items = json::array();
    for (const json& s : list(ac, "Outlets")) {
        if (str(s, "StructuralSchemeName") != scheme) continue;
        for (const json& o : list(s, "Outlets")) {
            json links = list(o, "Linkages");
            if (links.empty()) links.push_back(json::object());
            for (const json& l : links)
                items.push_back({{"OutletName", str(o, "OutletCnName")}, {"OutletPic", str(o, "OutletPic")},
                    {"OutletCode", str(o, "OutletCode")}, {"LinkageName", str(l, "LinkageCnName")},
                    {"LinkagePic", str(l, "LinkagePic")}, {"LinkageCode", str(l, "LinkageCode")}});
        }
    }
    if (items.empty()) return fail("No outlets for structural scheme '" + scheme + "'", response);
    return respond(json{{"Base", base(true)}, {"Items", items}}, response);
}

IXB_API int AC_GetOutlineDimension(const unsigned char* request, char** response)
{
    json req = read_request(request);
    const json& p = params(req);
    json answer{{"Parameters", json::object()}, {"FileName", ""}, {"LWH", ""}};
    if (!ac.is_object()) return respond(answer, response);
    for (const json& o : list(ac, "Outlines")) {
        if (str(o, "FanModelPartNames") != str(p, "FanModelPartNames") || str(o, "OutletCode") != str(p, "OutletCode")
            || str(o, "LinkageCode") != str(p, "LinkageCode")) continue;
        json dims = o["Parameters"];
        std::string motor = str(p, "MotorName");
        dims["M"] = motor.empty() ? "-" : motor;
        dims["O"] = str(o, "OutletCode").empty() ? "-" : str(o, "OutletCode");
        answer = {{"Parameters", dims}, {"FileName", str(o, "FileName")}, {"LWH", str(dims, "L") + "x" + str(dims, "W") + "x" + str(dims, "H")}};
        break;
    }
    return respond(answer, response);
}

// Narrow V-belts: smallest motor pulley (mm) and power per belt per m/s of belt speed (kW).
struct BeltType {
    const char* name;
    double minDiam, kwPerMs;
};
static const BeltType BELTS[] = {{"SPZ", 63, 0.12}, {"SPA", 90, 0.2}, {"SPB", 140, 0.35}, {"SPC", 224, 0.7}};
static const double PULLEYS[] = {63, 67, 71, 75, 80, 85, 90, 95, 100, 106, 112, 118, 125, 132, 140, 150, 160, 170, 180, 190, 200, 212,
                                 224, 236, 250, 265, 280, 300, 315, 335, 355, 375, 400, 425, 450, 475, 500, 530, 560, 600, 630, 670, 710, 750, 800};

IXB_API int AC_BeltPulleySelection(const unsigned char* request, char** response)
{
    json req = read_request(request);
    const json& p = params(req);
    if (!ac.is_object()) return fail("AC data not loaded", response);
    std::vector<ModelRef> all = models();
    const ModelRef* ref = find_model(all, str(p, "ModelName"));
    if (!ref) return fail("Unknown model " + str(p, "ModelName"), response);
    const json& m = *ref->model;
    if (str(m, "SelectionMode") != "0") return fail(str(p, "ModelName") + " is not belt driven", response);
    bool hz60 = str(p, "HzDataType") == "1";
    int pole = int(num(p, "Poles", num(m, "Pole")));
    double motorPower = num(p, "MotorPower");
    const json* motor = nullptr;
    for (const json& mo : list(ac, "Motors"))
        if (motor_specs(mo) == str(p, "Motor")) motor = &mo;
    if (!motor) motor = pick_motor(str(p, "MotorType", str(m, "DefaultMotorTypeCode")), str(p, "Brand"), pole, motorPower);
    if (!motor) return fail("No motor for " + fmt(motorPower) + " kW, " + std::to_string(pole) + " poles", response);
    double nm = motor_speed(*motor, hz60), nf = num(p, "FanSpeed");
    double c = num(p, "CenterDistance", num(m, "DefaultCenterDistance"));
    if (nf <= 0 || c <= 0) return fail("Fan speed and centre distance must be positive", response);
    // Allowed fan speed difference: the user's (r/min) when set, else 3 % of the fan speed.
    double tol = str(p, "BeSetFanSpedRt") == "True" ? num(p, "FanSpedRt_User") : nf * 0.03;
    double vmax = str(p, "BeSetBeltMoveSped") == "True" && num(p, "BeltMoveSped_User") > 0 ? num(p, "BeltMoveSped_User") : 30;
    double minL10 = num(p, "MinL10");
    double power = std::max(motorPower, num(*motor, "Power"));
    std::vector<std::string> types = split(str(p, "BeltTypes", "SPZ,SPA,SPB,SPC"), ',');
    json items = json::array();
    for (const BeltType& bt : BELTS) {
        if (std::find(types.begin(), types.end(), bt.name) == types.end()) continue;
        json best;
        double bestErr = 1e300;
        for (double d : PULLEYS) {
            if (d < bt.minDiam) continue;
            double want = d * nm / nf, fanDiam = PULLEYS[0];
            for (double D : PULLEYS)
                if (std::fabs(D - want) < std::fabs(fanDiam - want)) fanDiam = D;
            double nActual = nm * d / fanDiam, err = std::fabs(nActual - nf);
            double v = PI * d * nm / 60000;
            if (err > tol || v > vmax || c < 0.7 * (d + fanDiam) || c > 2 * (d + fanDiam) || err >= bestErr) continue;
            int belts = int(std::ceil(power * 1.2 / (bt.kwPerMs * v)));
            double fe = power * 1000 / v, load = 2 * fe;
            double l10 = std::pow(num(m, "BearLoad") / load, 3) * 1e6 / (60 * nActual);
            if (belts > 8 || l10 < minL10) continue;
            double len = 2 * c + PI * (fanDiam + d) / 2 + (fanDiam - d) * (fanDiam - d) / (4 * c);
            bestErr = err;
            best = {{"ActualFanSpeed", fmt(nActual)}, {"BeltCount", std::to_string(belts)}, {"BeltLength", fmt(len)}, {"BeltMoveSpeed", fmt(v)}, {"BeltType", bt.name},
                {"CenterDistance", fmt(c, 0)}, {"FanConeSleeve", str(m, "ShaftDiameter")}, {"FanDiam", fmt(fanDiam, 0)}, {"FanSpeedDiff", fmt(nActual - nf)},
                {"MotorConeSleeve", str(*motor, "ShaftDiameter")}, {"MotorDiam", fmt(d, 0)}, {"L10", fmt(l10)}};
        }
        if (!best.is_null()) items.push_back(json{{"Datas", best}});
    }
    if (items.empty()) return fail("No belt pulleys drive " + str(p, "ModelName") + " at " + fmt(nf, 0) + " r/min from " + fmt(nm, 0) + " r/min", response);
    std::stable_sort(items.begin(), items.end(), [](const json& a, const json& b) {
        return std::fabs(num(a["Datas"], "FanSpeedDiff")) < std::fabs(num(b["Datas"], "FanSpeedDiff"));
    });
    return respond(json{{"Base", base(true)}, {"Items", items}}, response);
}
