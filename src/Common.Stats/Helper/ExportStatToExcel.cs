/*
 * Writes statistics to a CSV file using the DevExpress spreadsheet API, filling only the first
 * worksheet between BeginUpdate and EndUpdate. Export lays the dictionary out as a grid: each key
 * becomes a header in row 0 from column B onward, column A lists the FriendlyPeriod labels of the
 * first entry, and each entry's items fill its own column from row 1 down. ExportIloscDok writes
 * one row per list item, holding its formatted date and its IloscDokMeltalix value.
 */
using System.Linq;
using System.Collections.Generic;

using Common.Functions;

using DevExpress.Spreadsheet;


namespace Common.Stats.Helper
{
  public class ExportStatToExcel
  {
    public void Export(string file_name, Dictionary<string, List<StatystykaItem>> stats)
    {
      using (var w = new Workbook())
      {
        var worksheet = w.Worksheets[0];
        worksheet.Name = "Statystyki";
        w.BeginUpdate();

        worksheet.Rows[0][0].Value = "  ";
        int col = 1;
        foreach(var item in stats)
        {
          worksheet.Rows[0][col].SetValue(item.Key);
          col++;
        }

        int row = 1;
        // Only the first entry supplies the row labels, and every column is filled by item
        // position, so each entry's list must have the same length and period order for its rows
        // to line up.
        var period = stats.FirstOrDefault();
        foreach(var item in period.Value)
        {
          worksheet.Columns["A"][row].SetValue(item.FriendlyPeriod);
          row++;
        }

        int colReal = 1;
        foreach(var st in stats)
        {
          row = 1;

          foreach(var st_item in st.Value)
          {
            worksheet.Columns[colReal][row].SetValue(st_item.IloscDokMeltalix);

            row++;
          }
          colReal++;
        }

        w.EndUpdate();
        
        w.SaveDocument(file_name, DocumentFormat.Csv);
      }
    }

    public void ExportIloscDok(string file_name, List<StatystykaItem> list)
    {
      using (var w = new Workbook())
      {
        var worksheet = w.Worksheets[0];
        worksheet.Name = "Ilość zeskanowanych faktur";
        w.BeginUpdate();

        int r=0;
        foreach(var item in list)
        {
          worksheet.Rows[r][0].SetValue(Converters.DateToString(item.DataZdarzenia));
          worksheet.Rows[r][1].SetValue(item.IloscDokMeltalix);
          r++;
        }

        w.EndUpdate();

        w.SaveDocument(file_name, DocumentFormat.Csv);
      }
    }
  }
}
