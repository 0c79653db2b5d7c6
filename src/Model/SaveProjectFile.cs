using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media;
using DalnoRio.Model;
using DalnoRio.Model.AC;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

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

    /// <summary>
    /// What the result pages write and read project files with: WPF brushes cannot be read back
    /// and read-only properties are computed from the others, so neither is written.
    /// </summary>
    public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { ContractResolver = new ProjectContractResolver() };

    private class ProjectContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.Ignored |= !property.Writable || typeof(Brush).IsAssignableFrom(property.PropertyType);
            return property;
        }
    }
}
