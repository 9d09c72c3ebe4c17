/*
 * Wraps an NHibernate session with Vars and Licencja settings, each created empty per instance.
 * EvaApiUser and EvaApiPassword are static, so all instances share them, and both are empty
 * strings until set.
 */
using NHibernate;

namespace Meltalix.Business
{
    public class ContextApp
    {
        public static string EvaApiUser { get; set; } = string.Empty;

        public static string EvaApiPassword { get; set; } = string.Empty;

        public ISession DbSession { get; private set; }

        public Vars Vars { get; private set; } = new Vars();

        public Licencja Licencja { get; private set; } = new Licencja();

        public ContextApp(ISession session)
        {
            DbSession = session;
        }
    }

    public class Vars
    {
        public bool EvaEnable { get; set; }
    }

    public class Licencja
    {
        public string ServiceEvaUrl { get; set; } = string.Empty;
    }
}
