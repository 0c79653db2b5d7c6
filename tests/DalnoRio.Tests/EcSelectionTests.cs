/*
 * Checks IxbedorEcDll.Selection for single fans, for walls of fans fitted in a given space and for
 * a point no fan meets. It then draws the curve of a selected fan and checks the PNG's size and
 * axis range against that fan's operating point. The constructor runs TestStart.Init before every
 * test.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using DalnoRio.Dll;
using DalnoRio.Dll.Model;
using DalnoRio.Tools;
using Xunit;

namespace DalnoRio.Tests
{
    /// <summary>
    /// EC single-fan and wall selection and the EC curve picture, through the native stand-in.
    /// </summary>
    public class EcSelectionTests
    {
        public EcSelectionTests()
        {
            TestStart.Init();
        }

        [Fact]
        public void SingleFanMeetsRequestedPoint()
        {
            var response = IxbedorEcDll.Selection(new SelectionRequest { Q = 5000, QUnit = "m³/h", P = 300, PsOrPtUnit = "Pa" });
            Assert.True(response.Base.Success, response.Base.Message);
            Assert.NotEmpty(response.Items);
            foreach (var item in response.Items)
            {
                // OperatingPoint.Q is in m³/s, so times 3600 it must equal the 5000 m³/h asked, to
                // one decimal place. The third argument of Assert.Equal sets that precision.
                Assert.Equal(5000, item.OperatingPoint.Q * 3600, 1);
                Assert.Equal(300, item.OperatingPoint.Ps, 1);
                // The speed must lie between 1 and the model's rated speed, both ends included.
                Assert.InRange(item.OperatingPoint.N, 1, item.Model.RatedSpeed);
                Assert.Equal(1, item.Count);
            }
        }

        [Fact]
        public void WallCountsCoverFlowWithinSpace()
        {
            var response = IxbedorEcDll.Selection(new SelectionRequest { Q = 40000, P = 400, IsWall = true, SpaceWidth = 3000, SpaceHeight = 2000 });
            Assert.True(response.Base.Success, response.Base.Message);
            Assert.NotEmpty(response.Items);
            foreach (var item in response.Items)
            {
                // A wall is a grid of fans. For example, 4 across and 2 up give 8 fans, whose
                // combined flow must reach 40000 m³/h. Their panels must fit within 3000 across
                // and 2000 up, and PanelWidth is used for both directions.
                Assert.Equal(item.HorizontalCount * item.VerticalCount, item.Count);
                Assert.True(item.Count * item.OperatingPoint.Q * 3600 >= 40000 - 0.01);
                Assert.True(item.HorizontalCount * item.Model.PanelWidth <= 3000);
                Assert.True(item.VerticalCount * item.Model.PanelWidth <= 2000);
                Assert.Equal(400, item.OperatingPoint.Ps, 1);
            }
        }

        [Fact]
        public void ImpossibleRequestGivesNoItemsAndMessage()
        {
            // No fan meets this point, so Success is false and Items is empty. Items must not be
            // null, since Assert.Empty throws on null.
            var response = IxbedorEcDll.Selection(new SelectionRequest { Q = 1000000, P = 5000 });
            Assert.False(response.Base.Success);
            Assert.Empty(response.Items);
            Assert.False(string.IsNullOrEmpty(response.Base.Message));
        }

        [Fact]
        public void DrawCurveBytesSpansOperatingPoint()
        {
            var item = IxbedorEcDll.Selection(new SelectionRequest { Q = 5000, P = 300 }).Items.First();
            // The curve is drawn for the chosen model at its operating point. Q is passed in m³/s,
            // while the x axis range is checked in m³/h below.
            var (response, png) = IxbedorEcDll.DrawCurveBytes(new DrawCurveRequest
            {
                ModelName = item.Model.Name, Width = 640, Height = 480, Q = item.OperatingPoint.Q, P = item.OperatingPoint.Ps
            });
            Assert.True(response.Base.Success, response.Base.Message);
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
            // The PNG width and height are read big-endian at bytes 16 and 20 of the IHDR chunk.
            Assert.Equal(640, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
            Assert.Equal(480, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
            Assert.Equal(640, response.Width);
            Assert.Equal(480, response.Height);
            Assert.InRange(item.OperatingPoint.Q * 3600, response.Xmin, response.Xmax);
            Assert.InRange(item.OperatingPoint.Ps, response.Ymin, response.Ymax);
        }
    }
}
