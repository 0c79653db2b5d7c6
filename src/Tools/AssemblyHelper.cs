using System;

namespace DalnoRio.Tools
{
    public static class AssemblyHelper
    {
        /// <summary>
        /// Creates DalnoRio.{name} (e.g. "UserControl.Main.Authorize") by reflection; null when
        /// there is no such type or it cannot be created.
        /// </summary>
        public static object CreateInternalInstance(string name)
        {
            try
            {
                var type = typeof(AssemblyHelper).Assembly.GetType("DalnoRio." + name);
                return type == null ? null : Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                Data.GlobalData.Instance.Logger.Error(ex, $"Cannot create {name}.");
                return null;
            }
        }
    }
}
