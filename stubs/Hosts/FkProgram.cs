// Stand-in for the FK program (Comarch Optima), which this library's host hands in: it knows the FK
// database of each firm and counts the FK documents of a register, both from what the caller's own
// code adds with AddFirm and AddDocument.
using Common.Enums;
using Meltalix.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stubs.Hosts
{
    public class FkProgram : IProgramFKClass, IStatsFk
    {
        private readonly Dictionary<string, string> databases = new Dictionary<string, string>();
        private readonly List<(string Database, DateTime Data, TypRejestru Typ)> documents = new List<(string Database, DateTime Data, TypRejestru Typ)>();

        public void AddFirm(string optimaLogin, string database) => databases[optimaLogin] = database;

        public void AddDocument(string database, DateTime data, TypRejestru typ) => documents.Add((database, data, typ));

        public string GetSqlNameByFirmName(string firma) => firma != null && databases.TryGetValue(firma, out var database) ? database : null;

        public int GetFkDocCount(string fkName, DateTime data_od, DateTime data_do, TypRejestru typ)
        {
            return documents.Count(d => d.Database == fkName && d.Typ == typ && d.Data >= data_od && d.Data <= data_do);
        }
    }
}
