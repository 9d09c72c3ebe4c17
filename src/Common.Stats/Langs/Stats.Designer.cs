namespace Common.Stats.Langs {
    /// <summary>
    ///   Klasa zasobu z wyszukiwaniem wyróżnionym na podstawie języka itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasy za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ZASOBÓW i uruchom ponownie narzędzie ResGen z opcją /str
    // (np. /str:cs).
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Stats {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Stats() {
        }
        
        /// <summary>
        ///   Zwraca wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Common.Stats.Langs.Stats", typeof(Stats).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej silnie określonej klasy zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Prawo do korzystania z programu zostało wyczerpane.
        /// </summary>
        public static string alert1 {
            get {
                return ResourceManager.GetString("alert1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Analiza klienta.
        /// </summary>
        public static string AnalizaKlienta {
            get {
                return ResourceManager.GetString("AnalizaKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Czas pracy (godziny).
        /// </summary>
        public static string CzasPracy {
            get {
                return ResourceManager.GetString("CzasPracy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Czynności.
        /// </summary>
        public static string Czynnosci {
            get {
                return ResourceManager.GetString("Czynnosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Inne czynności.
        /// </summary>
        public static string CzynnosciPozostale {
            get {
                return ResourceManager.GetString("CzynnosciPozostale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Data.
        /// </summary>
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do &amp;Drukuj.
        /// </summary>
        public static string Drukuj {
            get {
                return ResourceManager.GetString("Drukuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do &amp;Eksport.
        /// </summary>
        public static string Eksport {
            get {
                return ResourceManager.GetString("Eksport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Filtry.
        /// </summary>
        public static string Filtry {
            get {
                return ResourceManager.GetString("Filtry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Firma.
        /// </summary>
        public static string Firma {
            get {
                return ResourceManager.GetString("Firma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Generowanie raportu statystyk użytkowników....
        /// </summary>
        public static string GenerowanieRaportu {
            get {
                return ResourceManager.GetString("GenerowanieRaportu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Generuj wykres.
        /// </summary>
        public static string GenerujWykres {
            get {
                return ResourceManager.GetString("GenerujWykres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Grupuj.
        /// </summary>
        public static string Grupuj {
            get {
                return ResourceManager.GetString("Grupuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Ilość dok MELTALIX.
        /// </summary>
        public static string Ilosc_dok {
            get {
                return ResourceManager.GetString("Ilosc_dok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Ilość faktur poprawionych.
        /// </summary>
        public static string Ilosc_faktur_poprawionych {
            get {
                return ResourceManager.GetString("Ilosc_faktur_poprawionych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Ilość faktur wprowadzonych.
        /// </summary>
        public static string Ilosc_faktur_wprowadzonych {
            get {
                return ResourceManager.GetString("Ilosc_faktur_wprowadzonych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Ilość faktur.
        /// </summary>
        public static string IloscFaktur {
            get {
                return ResourceManager.GetString("IloscFaktur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Inne.
        /// </summary>
        public static string Inne {
            get {
                return ResourceManager.GetString("Inne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Księgowanie dokumentów.
        /// </summary>
        public static string KsiegowanieDokumentow {
            get {
                return ResourceManager.GetString("KsiegowanieDokumentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Logowanie do wybranej firmy....
        /// </summary>
        public static string LogowanieDoFirmy {
            get {
                return ResourceManager.GetString("LogowanieDoFirmy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Uruchomienie programu Meltalix....
        /// </summary>
        public static string LogowanieDoMeltalix {
            get {
                return ResourceManager.GetString("LogowanieDoMeltalix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Nieobecność.
        /// </summary>
        public static string Nieobecnosc {
            get {
                return ResourceManager.GetString("Nieobecnosc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Okres.
        /// </summary>
        public static string Okres {
            get {
                return ResourceManager.GetString("Okres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Opcje.
        /// </summary>
        public static string Opcje {
            get {
                return ResourceManager.GetString("Opcje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Pobieranie listy klientów....
        /// </summary>
        public static string PobieranieListyKlientow {
            get {
                return ResourceManager.GetString("PobieranieListyKlientow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Pokaż opisy.
        /// </summary>
        public static string PokazOpisy {
            get {
                return ResourceManager.GetString("PokazOpisy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Program Prod. Księg..
        /// </summary>
        public static string ProgramFk {
            get {
                return ResourceManager.GetString("ProgramFk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do UWAGA! Program został wyłączony nieprawidłowo. Sprawdź czy w wszystkich firmach nie istnieją żadne zapisy bez czasów logowania i wylogowania. Aby to naprawić, otwórz firmę, w której nie ma czasów logowania i wylogowania a następnie zamknij program poprzez menu: &quot;Plik/Wyjście&quot;..
        /// </summary>
        public static string ProgramWylaczonyNieprawidlowo {
            get {
                return ResourceManager.GetString("ProgramWylaczonyNieprawidlowo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Średnie rozpoznanie.
        /// </summary>
        public static string SrednieRozpoznanie {
            get {
                return ResourceManager.GetString("SrednieRozpoznanie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do &amp;Szczegóły.
        /// </summary>
        public static string Szczegoly {
            get {
                return ResourceManager.GetString("Szczegoly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Trwa generowanie wykresu....
        /// </summary>
        public static string TrwaGenerowanieWykresu {
            get {
                return ResourceManager.GetString("TrwaGenerowanieWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Uzupełnij parametry wykresu!.
        /// </summary>
        public static string UzupelnijParametryWykresu {
            get {
                return ResourceManager.GetString("UzupelnijParametryWykresu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Użytkownik.
        /// </summary>
        public static string Uzytkownik {
            get {
                return ResourceManager.GetString("Uzytkownik", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Użytkownik pracuje.
        /// </summary>
        public static string UzytkownikPracuje {
            get {
                return ResourceManager.GetString("UzytkownikPracuje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wprowadź datę &quot;Od&quot; .. &quot;Do&quot;..
        /// </summary>
        public static string WprowadzDateOdDo {
            get {
                return ResourceManager.GetString("WprowadzDateOdDo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wybierz klienta.
        /// </summary>
        public static string WybierzKlienta {
            get {
                return ResourceManager.GetString("WybierzKlienta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wybierz...
        /// </summary>
        public static string WybierzUzytkownika {
            get {
                return ResourceManager.GetString("WybierzUzytkownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wydajność MELTALIX.
        /// </summary>
        public static string Wydajnosc_dok_min {
            get {
                return ResourceManager.GetString("Wydajnosc_dok_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wydajność programu FK.
        /// </summary>
        public static string Wydajnosc_formatka_dok_min {
            get {
                return ResourceManager.GetString("Wydajnosc_formatka_dok_min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wylogowanie użytkownika....
        /// </summary>
        public static string WylogowanieUzytkownika {
            get {
                return ResourceManager.GetString("WylogowanieUzytkownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Wyloguj z programu ERP Meltalix.
        /// </summary>
        public static string WylogujZProgramuERP {
            get {
                return ResourceManager.GetString("WylogujZProgramuERP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Zakres dat.
        /// </summary>
        public static string ZakresDat {
            get {
                return ResourceManager.GetString("ZakresDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Zakres dat skanowania....
        /// </summary>
        public static string ZakresDatSkanowania {
            get {
                return ResourceManager.GetString("ZakresDatSkanowania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje lokalizowany ciąg znaków podobny do Zaloguj do programu ERP Meltalix.
        /// </summary>
        public static string ZalogujDoProgramuERP {
            get {
                return ResourceManager.GetString("ZalogujDoProgramuERP", resourceCulture);
            }
        }
    }
}
