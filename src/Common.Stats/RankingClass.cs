/*
 * One ranking row holding a position Lp, a user name and a count, each a plain get/set over a
 * private field.
 */
namespace Common.Stats
{
    public class RankingClass
    {
        private int lp;
        public int Lp
        {
            get { return this.lp; }
            set { this.lp = value; }
        }

        private string user = string.Empty;
        public string User
        {
            get { return this.user; }
            set { this.user = value; }
        }

        private int count;
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        /// <summary>
        /// This constructor leaves User empty and Lp and Count at zero. The other constructor sets
        /// only User and Count, leaving Lp to the caller.
        /// </summary>
        public RankingClass()
        {
        }

        public RankingClass(string user, int count)
        {
            this.user = user;
            this.count = count;
        }


    }
}
