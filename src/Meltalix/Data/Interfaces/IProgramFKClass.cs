namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// Tests pass the client's OptimaLogin as firma.
    /// </summary>
    public interface IProgramFKClass
    {
        /// <summary>
        /// Nazwa bazy firmy w programie FK
        /// </summary>
        string GetSqlNameByFirmName(string firma);
    }
}
