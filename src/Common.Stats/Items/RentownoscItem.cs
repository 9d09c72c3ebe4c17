/*
 * Gathers one client's profitability figures (document counts, work minutes, labour costs and the
 * invoiced amount) and derives total labour cost, profit, profit ratio and invoiced amount per
 * hour of work. Callers set unit prices with InitParams, bind the client with Init, and then fill
 * counts and times through the setters. Every derived property is recomputed on each read, so it
 * reflects the current field values. Reset clears times and the registration and RCP costs, but
 * keeps document counts, unit prices and the client.
 */
using Common.Enums;
using Common.Functions;
using Meltalix.DB.Model;
using NHibernate;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Common.Stats.Items
{
  public class RentownoscItem
  {
    public Meltalix.DB.Model.Kontrahenci Klient { get; protected set; }

    public string PodatekZasadaStr { get; private set; }

    private decimal _KwotaZafakturowania;

    public decimal KwotaZafakturowania
    {
      get { return _KwotaZafakturowania; }
      set { _KwotaZafakturowania = value; }
    }

    /// <summary>
    /// Liczba dokumentów FK Zakup
    /// </summary>
    public int DokumentyFkZakup { get; set; }

    /// <summary>
    /// Liczba dokumentów FK Sprzedaż
    /// </summary>
    public int DokumentyFkSprzedaz { get; set; }

    /// <summary>
    /// Dokumentów w fk
    /// </summary>
    public int DokumentyFk
    {
      get { return DokumentyFkZakup + DokumentyFkSprzedaz; }
    }

    public int DokumentySkanowaneIlosc { get; set; }

    /// <summary>
    /// Koszt skanowania dokumentów
    /// </summary>
    public decimal KosztSkanowania { get { return DokumentySkanowaneIlosc * KosztSkanowaniaSzt; } }

    public int DokumentyEva { get; set; }

    /// <summary>
    /// Liczba dok, które w formatce trzeba poprawić
    /// </summary>
    public int DokumentyPoprawioneZakup { get; set; }

    /// <summary>
    /// Liczba dok, które w formatce trzeba poprawić
    /// </summary>
    public int DokumentyPoprawioneSprzedaz { get; set; }

    /// <summary>
    /// Liczba dok, które w formatce trzeba poprawić
    /// </summary>
    public int DokumentyPoprawione { get { return DokumentyPoprawioneSprzedaz + DokumentyPoprawioneZakup + DokumentyEva; } }

    /// <summary>
    /// Koszt poprawiania dokumentów, które w formatce wymagają poprawy
    /// </summary>
    public decimal KosztPoprawiania { get { return DokumentyPoprawione * KosztPoprawianiaSzt; } }

    /// <summary>
    /// Unit price per corrected document, set only by InitParams; until then it is zero, so
    /// KosztPoprawiania is zero too.
    /// </summary>
    public decimal KosztPoprawianiaSzt { get; private set; }

    private decimal _CzasPracyKsiegowanie;

    /// <summary>
    /// Treated as minutes by PoliczPrzychod, together with CzasPracyPoprawianie and CzasRCPMinut.
    /// </summary>
    public decimal CzasPracyKsiegowanie
    {
      get { return _CzasPracyKsiegowanie; }
      set { _CzasPracyKsiegowanie = value; }
    }

    private decimal _CzasPracyPoprawianie;

    public decimal CzasPracyPoprawianie
    {
      get { return _CzasPracyPoprawianie; }
      set { _CzasPracyPoprawianie = value; }
    }

    private decimal _KosztRejestracji;

    public decimal KosztRejestracji
    {
      get { return _KosztRejestracji; }
      set { _KosztRejestracji = value; }
    }

    public string KosztRejestracjiCalcTxt { get; set; } = string.Empty;
    public int CzasRCPMinut { get; set; }
    public decimal KosztPracyRCP { get; set; }
    public string KosztPracyRCPCalcTxt { get; set; } = string.Empty;

    public string PodatekDochodowyRodzaj { get; set; } = "------";

    /// <summary>
    /// Scanning and correction costs are count times the unit prices from InitParams; registration
    /// and RCP costs are added as set by the caller.
    /// </summary>
    public decimal KosztPracy
    {
      get
      {
        var t = Math.Round(KosztSkanowania + KosztPoprawiania + KosztRejestracji + KosztPracyRCP, 2);

        return t;
      }
    }

    /// <summary>
    /// Unit price per scanned document, set only by InitParams.
    /// </summary>
    public decimal KosztSkanowaniaSzt { get; private set; }

    public decimal Przychod
    {
      get { return PoliczPrzychod(); }
    }

    /// <summary>
    /// For example, 1000 invoiced minus 350.25 labour cost gives 649.75.
    /// </summary>
    public decimal Zyskownosc
    {
      get { return Math.Round(KwotaZafakturowania - KosztPracy, 2); }
    }

    /// <summary>
    /// Returns 0 when nothing was invoiced to avoid dividing by zero; for example, 649.75 / 1000 =
    /// 0.64975, which rounds to 0.65.
    /// </summary>
    public decimal Efektywnosc
    {
      get
      {
        var t = KwotaZafakturowania == 0
          ? 0
          : Math.Round(Zyskownosc / KwotaZafakturowania, 2);

        return t;
      }
    }

    public RentownoscItem()
    {
    }

    public void InitParams(decimal kosztPoprawiania, decimal kosztSkanowania)
    {
      KosztPoprawianiaSzt = kosztPoprawiania;
      KosztSkanowaniaSzt = kosztSkanowania;
    }

    public void Init(Kontrahenci knt, ISession session)
    {
      Klient = knt;

      // Reloads the client from the database and discards unsaved in-memory changes before its tax
      // parameters are read.
      session.Refresh(knt);

      // If no parameter set has StatusHistoryczny 1, the method returns early: PodatekZasadaStr
      // stays null and PodatekDochodowyRodzaj keeps its current value.
      PodatnikParametry pp = knt.PodatnikParametry.FirstOrDefault(x => x.StatusHistoryczny == 1);
      if (pp == null)
        return;
      RodzajDzialalnosci? statusPodatnika = pp.StatusPodatnika;
      if (statusPodatnika.HasValue)
      {
        PodatekZasadaStr = Tools.DescriptionAttr(statusPodatnika);
        switch (statusPodatnika.Value)
        {
          case RodzajDzialalnosci.firma:
          case RodzajDzialalnosci.fizyczna:
            SetPodatekDochodowyRodzaj(pp.PodatekZasada);
            break;
          // A civil partnership takes the income tax rule of its first partner; other statuses
          // leave PodatekDochodowyRodzaj unchanged.
          case RodzajDzialalnosci.spolka_cywilna:
            PodatnikWspolnicy wspolnik = pp.PodatnikWspolnicy.FirstOrDefault();
            if (wspolnik == null)
              break;
            SetPodatekDochodowyRodzaj(wspolnik.PodatekDochodowyZasada);
            break;
        }
      }
    }

    private void SetPodatekDochodowyRodzaj(PodatekDochodowy? pd)
    {
      if (!pd.HasValue)
        PodatekDochodowyRodzaj = "------";
      else
        PodatekDochodowyRodzaj = Tools.DescriptionAttr(pd.Value);
    }

    /// <summary>
    /// Divides the invoiced amount by total work hours; for example, 90 minutes is 1.5 hours, and
    /// 300 / 1.5 gives 200. Zero minutes returns 0.
    /// </summary>
    private decimal PoliczPrzychod()
    {
      var czasWMinutach = CzasPracyKsiegowanie + CzasPracyPoprawianie + CzasRCPMinut;
      if (czasWMinutach == 0)
        return 0;

      var ts = TimeSpan.FromMinutes(
        Convert.ToDouble(czasWMinutach));
      var przychod = KwotaZafakturowania / Convert.ToDecimal(ts.TotalHours);

      var t = Math.Round(przychod, 2);

      return t;
    }

    /// <summary>
    /// Document counts, unit prices and tax fields are not cleared here.
    /// </summary>
    public void Reset()
    {
      CzasPracyKsiegowanie = 0;
      KosztRejestracji = 0;
      CzasPracyPoprawianie = 0;
      KosztPracyRCP = 0;
      KosztRejestracjiCalcTxt = string.Empty;
      KosztPracyRCPCalcTxt = string.Empty;
    }
  }
}
