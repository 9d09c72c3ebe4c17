/*
 * Checks that Langs.Stats resource texts come back exactly, including the & access-key marker and
 * the quoted Od and Do.
 */
using Xunit;

namespace Common.Stats.Tests
{
    public class LangsTests
    {
        [Fact]
        public void Stats_TekstyZZasobu()
        {
            Assert.Equal("Analiza klienta", Langs.Stats.AnalizaKlienta);
            Assert.Equal("&Drukuj", Langs.Stats.Drukuj);
            Assert.Equal("Wprowadź datę \"Od\" .. \"Do\".", Langs.Stats.WprowadzDateOdDo);
            Assert.Equal("Generowanie raportu statystyk użytkowników...", Langs.Stats.GenerowanieRaportu);
        }
    }
}
