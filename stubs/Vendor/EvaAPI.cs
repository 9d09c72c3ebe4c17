// Stand-in for the Eva service client (Telrivan's web service for invoice checks, not reachable here).
// It holds the checks that a test's or the example's own call adds with AddCheck, and counts them
// per user and day; it does not talk to any server.
using System;
using System.Collections.Generic;
using System.Linq;
using Telrivan.API.Items;

namespace Telrivan.API.Items
{
    public class UserStatItem
    {
        public DateTime DataSprawdzania { get; set; }

        public int Poprawione { get; set; }
    }
}

namespace Meltalix.Business.ExternalApi
{
    public class EvaAPI : IDisposable
    {
        private static readonly List<(string Email, DateTime Data)> checks = new List<(string Email, DateTime Data)>();
        private bool logged;

        public EvaAPI(string url)
        {
        }

        /// <summary>
        /// A corrected document checked by the user on that day
        /// </summary>
        public static void AddCheck(string email, DateTime data) => checks.Add((email, data));

        public static void ClearChecks() => checks.Clear();

        public void Login(string user, string password)
        {
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                throw new UnauthorizedAccessException("Eva: login refused");
            }
            logged = true;
        }

        public List<UserStatItem> GeUsertStatisctic(string email, DateTime data_od, DateTime data_do)
        {
            if (!logged)
            {
                throw new InvalidOperationException("Eva: not logged in");
            }
            var result = new List<UserStatItem>();
            for (var day = data_od.Date; day <= data_do.Date; day = day.AddDays(1))
            {
                result.Add(new UserStatItem { DataSprawdzania = day, Poprawione = checks.Count(c => c.Email == email && c.Data.Date == day) });
            }
            return result;
        }

        public void Dispose()
        {
        }
    }
}
