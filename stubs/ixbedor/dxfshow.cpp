// Stand-in for the dxfshow.exe renderer that DxfConvertHelper starts:
//   dxfshow.exe "<dxf>" <height> <width> "<out.bmp>"
// writes a white BMP of that size with the DXF's LINE entities (group codes 10/20 and 11/21)
// scaled to fit; other entities are not drawn.
#include "common.h"
#include <algorithm>
#include <cstdlib>
#include <fstream>
#include <iostream>

struct Segment { double x0, y0, x1, y1; };

static std::string trim(const std::string& s)
{
    size_t b = s.find_first_not_of(" \t\r\n"), e = s.find_last_not_of(" \t\r\n");
    return b == std::string::npos ? "" : s.substr(b, e - b + 1);
}

int main(int argc, char** argv)
{
    if (argc < 5) {
        std::cerr << "usage: dxfshow <dxf> <height> <width> <out.bmp>\n";
        return 1;
    }
    int height = std::atoi(argv[2]), width = std::atoi(argv[3]);

    // A DXF is pairs of lines: a group code, then its value. Group code 0 starts an entity.
    std::vector<Segment> lines;
    std::ifstream in(argv[1]);
    std::string code, value;
    bool inLine = false;
    Segment seg{};
    while (std::getline(in, code) && std::getline(in, value)) {
        int c = std::atoi(trim(code).c_str());
        value = trim(value);
        if (c == 0) {
            if (inLine) lines.push_back(seg);
            inLine = value == "LINE";
            seg = Segment{};
        } else if (inLine) {
            double v = std::atof(value.c_str());
            if (c == 10) seg.x0 = v;
            else if (c == 20) seg.y0 = v;
            else if (c == 11) seg.x1 = v;
            else if (c == 21) seg.y1 = v;
        }
    }
    if (inLine) lines.push_back(seg);

    Canvas canvas(width, height);
    if (!lines.empty()) {
        double minX = lines[0].x0, maxX = minX, minY = lines[0].y0, maxY = minY;
        for (const Segment& s : lines) {
            minX = std::min({minX, s.x0, s.x1}); maxX = std::max({maxX, s.x0, s.x1});
            minY = std::min({minY, s.y0, s.y1}); maxY = std::max({maxY, s.y0, s.y1});
        }
        // One scale for both axes, a 5% margin, centred; DXF Y grows upwards.
        double margin = 0.05 * std::min(canvas.width, canvas.height);
        double spanX = std::max(maxX - minX, 1e-9), spanY = std::max(maxY - minY, 1e-9);
        double scale = std::min((canvas.width - 2 * margin) / spanX, (canvas.height - 2 * margin) / spanY);
        double offX = (canvas.width - spanX * scale) / 2, offY = (canvas.height - spanY * scale) / 2;
        for (const Segment& s : lines)
            canvas.line(offX + (s.x0 - minX) * scale, canvas.height - 1 - offY - (s.y0 - minY) * scale,
                        offX + (s.x1 - minX) * scale, canvas.height - 1 - offY - (s.y1 - minY) * scale);
    }
    std::vector<uint8_t> bmp = canvas.bmp();
    std::ofstream out(argv[4], std::ios::binary);
    out.write(reinterpret_cast<const char*>(bmp.data()), std::streamsize(bmp.size()));
    return out ? 0 : 1;
}
