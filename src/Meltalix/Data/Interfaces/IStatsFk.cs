using Common.Enums;
using System;

namespace Meltalix.Data.Interfaces
{
    /// <summary>
    /// Counted per register type; reports ask for Zakup and Sprzedaz separately.
    /// </summary>
    public interface IStatsFk
    {
        /// <summary>
        /// Liczba dokumentów w rejestrze bazy FK z datą od..do
        /// </summary>
        int GetFkDocCount(string fkName, DateTime data_od, DateTime data_do, TypRejestru typ);
    }
}
