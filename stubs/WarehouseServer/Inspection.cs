// Part of the stand-in for the warehouse server, written from the client's callers: shipment
// inspection (出荷検品: Frm_Check on BaseForm type 4, Frm_CheckFree). Layouts follow
// PackLayer.CombineBCR (0008 0018 0054), PackLayer.MakeDataBlock (0017 0047 0060),
// PackLayer.SeparateDataBlock (1042 1072 1074) and DataLinkLayer.InsertArray (1044).
//
// A check slip ([slips] kind check) belongs to one destination; its [slip_lines] are inspected one
// by one: 0060 records what was counted (per lot) in [check_lots], 0017 closes the line with its
// total (done = the total, status done). 0018 records a full case (flag 0) or the destination's
// close (flag 1) in [check_closes]. 0052 (Stock.cs) and 0054 count from these.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        [Handlers]
        void InspectionHandlers()
        {
            On("0054", DestinationCounts);
            On("0008", CheckLine);
            On("0047", CheckLots);
            On("0060", CheckLotResult);
            On("0017", CheckLineResult);
            On("0018", CheckClose);
        }

        /// <summary>Lots listed by one 1044 page; the client asks again while a page is full.</summary>
        public const int CheckLotPage = 15;

        List<Row> CheckSlips(string destination) =>
            Data.Table("slips").Where(s => s["kind"].Trim() == "check" && Same(s["destination"], destination)).ToList();

        bool DestinationClosed(string destination) =>
            Data.Table("check_closes").Any(c => Same(c["destination"], destination) && c["flag"].Trim() == "1");

        /// <summary>The line a post names by LM2 (slip) and LM1 (line number), if the slip is a check slip.</summary>
        Row CheckLineOf(string slip, string line)
        {
            var s = Slip(slip);
            if (s == null || s["kind"].Trim() != "check") return null;
            int n;
            return int.TryParse(line.Trim(), out n) ? Lines(slip).FirstOrDefault(l => l.Int("line") == n) : null;
        }

        /// <summary>The 1042 record of a check line: subNumber carries the quantity shipped, to be inspected
        /// (Frm_Check preloads it as the result), Lot2 the destination.</summary>
        string CheckRecord(Row line) =>
            Record(line, set: new Dictionary<string, string> { { "subNumber", Digits(Qty(line, "qty"), 8) } });

        /// <summary>The line's quantity spread over the item's stock in the line's warehouse (FIFO, the line's
        /// lot only when it names one): shelf, lot, period, qty. What the stock does not cover goes to the
        /// line's own shelf and lot.</summary>
        List<string[]> CheckAllocation(Row line)
        {
            long rest = Qty(line, "qty");
            string lot = line["lot"].Trim();
            var parts = new List<string[]>();
            foreach (var s in Stock(line["item"], line["warehouse"], null, lot == "" ? null : lot).Where(s => Qty(s, "qty") > 0))
            {
                if (rest <= 0) break;
                long take = Math.Min(rest, Qty(s, "qty"));
                parts.Add(new[] { s["shelf"].Trim(), s["lot"].Trim(), s["period"].Trim(), take.ToString(CultureInfo.InvariantCulture) });
                rest -= take;
            }
            if (rest > 0)
                parts.Add(new[] { line["shelf"].Trim(), lot, line["period"].Trim(), rest.ToString(CultureInfo.InvariantCulture) });
            return parts;
        }

        // ---- handlers ----

        /// <summary>0054 (mac, destination8) -> 1074: mac2, check slips 6, slips done 6 (all lines done;
        /// all of them once the destination is closed), padded to 26. No check slips: 1069.</summary>
        string DestinationCounts(Request r)
        {
            string destination = r.Text(2, 8);
            var slips = CheckSlips(destination);
            if (destination == "" || slips.Count == 0) return r.NotFound(NoItem);
            int done = DestinationClosed(destination) ? slips.Count : slips.Count(s => Lines(s["slip"]).All(Done));
            return r.Reply("1074", Sjis.Left(Sjis.Left(r.Mac, 2) + Digits(slips.Count, 6) + Digits(done, 6), 26));
        }

        /// <summary>0008 (mac, slip16, item16, destination8) -> 1042: the first open line of the check slip
        /// with that item. Other destination, no such open line: 1069 120.</summary>
        string CheckLine(Request r)
        {
            var slip = Slip(r.Text(2, 16));
            string item = r.Text(18, 16), destination = r.Text(34, 8);
            if (slip == null || slip["kind"].Trim() != "check" || !Same(slip["destination"], destination)) return r.NotFound(NoItem);
            var line = Lines(slip["slip"]).FirstOrDefault(l => !Done(l) && Same(l["item"], item));
            return line == null ? r.NotFound(NoItem) : r.Reply("1042", CheckRecord(line));
        }

        /// <summary>0047 (mac, item16, partNo32, warehouse2, line8, slip16, last index8) -> 1044: item16
        /// partNo32, warehouse2, N2, then N rows of shelf10 lot16 period16 qty6 index8, each ended by '\n':
        /// the lots after the last index (CheckAllocation, index from 1), at most CheckLotPage. Unknown
        /// line: 1099.</summary>
        string CheckLots(Request r)
        {
            var line = CheckLineOf(r.Text(60, 16), r.Text(52, 8));
            if (line == null || !Same(line["item"], r.Text(2, 16))) return r.Nothing();
            int after = r.Int(76, 8);
            var parts = CheckAllocation(line);
            var rows = Enumerable.Range(0, parts.Count).Where(i => i + 1 > after).Take(CheckLotPage)
                .Select(i => Sjis.Left(parts[i][0], 10) + Sjis.Left(parts[i][1], 16) + Sjis.Left(parts[i][2], 16)
                    + Digits(long.Parse(parts[i][3], CultureInfo.InvariantCulture), 6) + Digits(i + 1, 8));
            var item = Item(line["item"]) ?? new Row(Data.Table("items"));
            return r.Reply("1044", Sjis.Left(line["item"].Trim(), 16) + Sjis.Left(item["partNo"], 32)
                + Sjis.Left(line["warehouse"].Trim(), 2) + Sjis.List(rows));
        }

        /// <summary>0060 (mac, item16, partNo32, slip16, line8, place12, lot16, period16, index8, kind1,
        /// worker16, "0000", qty6) -> 1051 mac2 + "000": the counted quantity of one lot of a line (the
        /// whole line when Frm_Check confirms without lots) is kept in [check_lots], replacing an earlier
        /// count of the same lot. Unknown or closed line, other item: 1099.</summary>
        string CheckLotResult(Request r)
        {
            var line = CheckLineOf(r.Text(50, 16), r.Text(66, 8));
            if (line == null || Done(line) || !Same(line["item"], r.Text(2, 16))) return r.Nothing();
            string place = r.Slice(74, 12), warehouse = Sjis.Slice(place, 0, 2).Trim(), shelf = Sjis.Slice(place, 2, 10).Trim();
            string lot = r.Text(86, 16);
            var lots = Data.Table("check_lots");
            lots.RemoveAll(c => Same(c["slip"], line["slip"]) && c.Int("line") == line.Int("line")
                && Same(c["warehouse"], warehouse) && Same(c["shelf"], shelf) && Same(c["lot"], lot));
            Data.Add("check_lots", new Dictionary<string, string> {
                { "slip", line["slip"].Trim() }, { "line", line["line"].Trim() }, { "warehouse", warehouse }, { "shelf", shelf },
                { "lot", lot }, { "qty", r.Int(147, 6).ToString(CultureInfo.InvariantCulture) }, { "worker", r.Text(127, 16) } });
            Journal(r);
            return r.Status("1051", 0);
        }

        /// <summary>0017 (the 254-byte history layout, no mac: self_no12 part_code16 ... his_num8 at 129 (the
        /// case number, 0 for whole cases) ... LM1 8 at 183, LM2 16 at 191 ... space1 6 at 245 = the total)
        /// -> 1057 mac2 + "000": the line is inspected: done = the total, status done. Unknown or closed
        /// line, other item: 1099.</summary>
        string CheckLineResult(Request r)
        {
            var line = CheckLineOf(r.Text(191, 16), r.Text(183, 8));
            if (line == null || Done(line) || !Same(line["item"], r.Text(12, 16))) return r.Nothing();
            line["done"] = r.Int(245, 6).ToString(CultureInfo.InvariantCulture);
            line["status"] = "done";
            Journal(r);
            return r.Status("1057", 0);
        }

        /// <summary>0018 (mac, slip16, warehouse2, case6, destination8, flag1) -> 1058 mac2 + "000": flag 0
        /// closes the case (満杯), flag 1 closes the destination; both are kept in [check_closes]. A
        /// destination without check slips: 1099.</summary>
        string CheckClose(Request r)
        {
            string destination = r.Text(26, 8), flag = r.Slice(34, 1);
            if (CheckSlips(destination).Count == 0 || (flag != "0" && flag != "1")) return r.Nothing();
            Data.Add("check_closes", new Dictionary<string, string> {
                { "destination", destination }, { "slip", r.Text(2, 16) }, { "case", r.Int(20, 6).ToString(CultureInfo.InvariantCulture) },
                { "flag", flag } });
            Journal(r);
            return r.Status("1058", 0);
        }
    }
}
