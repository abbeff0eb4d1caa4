// Part of the stand-in for the warehouse server, written from the client's callers: the stocktaking
// (棚卸作業) messages of Frm_PengXia on BaseForm (GetOrderNOProcess, GetNext, Confirm) and Frm_MixWare
// (btn_Next_Click, urgent type 3). Request layouts follow PackLayer.CombineBCR / CombineFix / MakeDataBlock,
// replies PackLayer.Analyze / SeparateDataBlock. Slips of kind "count" list shelf / item lines; a posted
// count sets the stock of that item, shelf and lot to the counted quantity and is journaled.
using System.Collections.Generic;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        /// <summary>Per terminal (mac): the stocktaking slip it has open and the line it was last sent.</summary>
        readonly Dictionary<string, KeyValuePair<string, int>> counting = new Dictionary<string, KeyValuePair<string, int>>();

        [Handlers]
        void StocktakingHandlers()
        {
            On("0035", OpenCountSlip);
            On("0005", NextCountLine);
            On("0015", PostSlipCount);
            On("0016", PostUrgentCount);
        }

        /// <summary>0035 (mac, slip16) -> 1045 with the slip's first open line (always with its part code:
        /// stocktaking has no per-item request); 1047 for an unknown slip, another kind, or none open.</summary>
        string OpenCountSlip(Request r)
        {
            var slip = Slip(r.Text(2, 16));
            if (slip == null || slip["kind"].Trim() != "count") return r.Reply("1047", r.Mac);
            return CountLine(r, slip["slip"].Trim(), 0);
        }

        /// <summary>0005 (fixed frame, mac only) -> 1045 with the next open line after the one last sent to
        /// this terminal; 1047 when there is none (the client then ends the slip).</summary>
        string NextCountLine(Request r)
        {
            KeyValuePair<string, int> at;
            if (!counting.TryGetValue(r.Mac, out at)) return r.Reply("1047", r.Mac);
            return CountLine(r, at.Key, at.Value);
        }

        string CountLine(Request r, string slip, int after)
        {
            var line = Lines(slip).FirstOrDefault(l => !Done(l) && l.Int("line") > after);
            if (line == null)
            {
                counting.Remove(r.Mac);
                return r.Reply("1047", r.Mac);
            }
            counting[r.Mac] = new KeyValuePair<string, int>(slip, line.Int("line"));
            return r.Reply("1045", Record(line) + CountNotes(line));
        }

        /// <summary>The line's extra data: the setting_fields of slot 5 in order, each value from
        /// [stocktaking_notes] (slip, line, field) cut or padded to the field's length.</summary>
        string CountNotes(Row line) => string.Concat(Data.Where("setting_fields", "slot", "5").Select(f =>
            Sjis.Left(Data.Where("stocktaking_notes", n => Same(n["slip"], line["slip"]) && Same(n["line"], line["line"])
                && Same(n["field"], f["name"])).Select(n => n["note"]).FirstOrDefault(), f.Int("length"))));

        /// <summary>0015 slip count (MakeDataBlock 0011-0019 layout, no mac): self_no 12 at 0 (warehouse 2 +
        /// shelf 10), part_code 16 at 12, LM1 (line) 8 at 183, LM2 (slip) 16 at 191, space1 (count) 6 at
        /// 245, space2 (lot 16) at 254 -> 1055 mac2 + status 3 (0 ok, 111 no such shelf). The line must be
        /// an open line of a count slip (else 1099); it is marked done with the count.</summary>
        string PostSlipCount(Request r)
        {
            var line = Lines(r.Text(191, 16)).FirstOrDefault(l => l.Int("line") == r.Int(183, 8));
            var slip = line == null ? null : Slip(line["slip"]);
            if (slip == null || slip["kind"].Trim() != "count" || Done(line)) return r.Nothing();
            long count = r.Int(245, 6);
            int status = SetCount(r.Text(12, 16), r.Text(0, 2), r.Text(2, 10), r.Text(254, 16), line["period"], count);
            if (status == 0)
            {
                line["done"] = count.ToString();
                line["status"] = "done";
                Journal(r);
            }
            return r.Status("1055", status);
        }

        /// <summary>0016 urgent count (MakeDataBlock 0012/0014/0016 layout, no mac): self_no 12 at 0,
        /// part_code (item) 16 at 12, Lot1 (reason) 4 at 117, period 16 at 223, emp_div (count) 6 at 245,
        /// data_div (lot 16) at 254 -> 1055 mac2 + status 3 (0 ok, 111 no such shelf, 112 shelf not free).
        /// An unknown item gets 1099.</summary>
        string PostUrgentCount(Request r)
        {
            if (Item(r.Text(12, 16)) == null) return r.Nothing();
            int status = SetCount(r.Text(12, 16), r.Text(0, 2), r.Text(2, 10), r.Text(254, 16), r.Text(223, 16), r.Int(245, 6));
            if (status == 0) Journal(r);
            return r.Status("1055", status);
        }

        /// <summary>Sets the item's stock on the shelf in that lot (blank = the rows without a lot) to count:
        /// the first such row takes it, any others become 0; with none, a row is added (AddStock rules).</summary>
        int SetCount(string item, string warehouse, string shelf, string lot, string period, long count)
        {
            if (Shelf(warehouse, shelf) == null) return NoShelf;
            var rows = Stock(item, warehouse, shelf, lot);
            if (rows.Count == 0) return AddStock(item, warehouse, shelf, lot, period, count);
            foreach (var row in rows)
                row["qty"] = (row == rows[0] ? count : 0).ToString();
            return 0;
        }
    }
}
