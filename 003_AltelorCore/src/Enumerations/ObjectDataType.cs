namespace Altelor.Core.Enumerations
{
    /// <summary>
    /// Mostly used for passing DataGridCell details to the DataLayer for DB update or retrieval...
    /// </summary>
    public enum ObjectDataType
    {
        ObjectString,
        ObjectInt,
        ObjectUint,
    }
}
