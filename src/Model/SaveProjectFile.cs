using System.Collections.Generic;
using DalnoRio.Model;
using DalnoRio.Model.AC;

namespace DalnoRio.Model;

/// <summary>
/// Each list is nullable, so a project file may hold any subset of the three selection results;
/// readers must check for null.
/// </summary>
public class SaveProjectFile
{
    public List<FanDisplayModel>? EcFanSelectionResult { get; set; }
    public List<ACFanDisplayModel>? AcFanSelectionResult { get; set; }
    public List<ACFanDisplayModel>? AcEngineerFanSelectionResult { get; set; }
}
