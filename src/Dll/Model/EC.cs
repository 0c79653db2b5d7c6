/*
 * Public-field data classes nested as FanModel, then an array of TestLine, then an array of
 * TestPoint per line, and finally four NoisePoint objects per point.
 */
using System;
using System.Collections.Generic;
using DalnoRio.Model;

namespace DalnoRio.Dll.Model
{
    /// <summary>
    /// Eight fields named after octave bands from 63 to 8000 plus Lw and LwA, all doubles.
    /// </summary>
    public class NoisePoint
    {
        public double Hz63;
        public double Hz125;
        public double Hz250;
        public double Hz500;
        public double Hz1000;
        public double Hz2000;
        public double Hz4000;
        public double Hz8000;
        public double Lw;
        public double LwA;
    }
    public class TestPoint
    {
        public double Q;
        public double Pt;
        public double Pv;
        public double Ps;
        public double Wcmi;
        public double ntcmi;
        public double nscmi;
        public double I;
        /// <summary>
        /// N is the only integer among the point's scalar values.
        /// </summary>
        public Int32 N;
        public NoisePoint In_SWL;
        public NoisePoint In_SPL;
        public NoisePoint Out_SWL;
        public NoisePoint Out_SPL;
    }
    public class TestLine
    {
        /// <summary>
        /// Points stays null unless it is assigned or deserialized.
        /// </summary>
        public TestPoint[] Points;
    }

    /// <summary>
    /// 风机选型结果
    /// </summary>
    public class FanModel
    {
        public string Name;
        public string Power;
        public int RatedSpeed;
        public double RatedPower;
        public double RatedCurrent;
        public double Weight;
        public int MinTemperature;
        public int MaxTemperature;
        public string ProtectionGrade;
        public string Authentication;
        public int BladeCount;
        public string InstallationPosition;
        public double ImpellerDiameter;
        public string ImpellerMaterial;
        public double PanelWidth;
        public TestLine[] Lines;
        /// <summary>
        /// Holds string pairs with no fixed keys, for values that have no field of their own.
        /// </summary>
        public Dictionary<string, string> OtherParams;
    }
}
