// Part of the stand-in for the warehouse server, written from the client's callers: the messages of
// process management (Frm_Manage), warehouse move (Frm_WareMove) and input inspection (Frm_BatchCheck).
// Request layouts follow PackLayer.CombineBCR / MakeDataBlock, replies PackLayer.SeparateDataBlock and
// the screens that read them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        [Handlers]
        void ManageHandlers()
        {
            On("0048", ProcessSlip);
            On("0049", ProcessMaterial);
            On("0061", WareMove);
        }

        // ---- input inspection ----

        /// <summary>Open [process_lines] of a slip, by line.</summary>
        List<Row> OpenProcessLines(string slip) =>
            Data.Where("process_lines", l => Same(l["slip"], slip) && l["status"].Trim() != "done").OrderBy(l => l.Int("line")).ToList();

        /// <summary>0048 (mac, slip16, worker16) -> 1058: slip16 item16 name48 lines6 done6 batchLines6 rev8
        /// (no mac). batchLines = the lines of the first batch still open. A slip with no open line comes back
        /// with a blank slip number (the client: no instruction data). Unknown slip: 1099.</summary>
        string ProcessSlip(Request r)
        {
            var slip = Data.Find("process_slips", "slip", r.Text(2, 16));
            if (slip == null) return r.Nothing();
            var lines = Data.Where("process_lines", "slip", slip["slip"]);
            var open = OpenProcessLines(slip["slip"]);
            int batch = open.Count == 0 ? 0 : open.Min(l => l.Int("batch"));
            return r.Reply("1058", Sjis.Left(open.Count == 0 ? "" : slip["slip"].Trim(), 16) + Sjis.Left(slip["item"], 16)
                + Sjis.Left(slip["name"], 48) + Sjis.Num(lines.Count, 6) + Sjis.Num(lines.Count - open.Count, 6)
                + Sjis.Num(open.Count(l => l.Int("batch") == batch), 6) + Sjis.Left("", 8));
        }

        /// <summary>0049 (mac, slip16, material8, lot16, worker16) -> 1059 with the result in 2 digits (no mac):
        /// 00 = an open line of the slip expects this material, now done (with lot and worker); 01 = it is
        /// expected only in a later batch while an earlier batch has open lines; 02 = no open line expects
        /// it. Unknown slip: 1099.</summary>
        string ProcessMaterial(Request r)
        {
            var slip = Data.Find("process_slips", "slip", r.Text(2, 16));
            if (slip == null) return r.Nothing();
            var open = OpenProcessLines(slip["slip"]);
            var line = open.Where(l => Same(l["material"], r.Text(18, 8))).OrderBy(l => l.Int("batch")).FirstOrDefault();
            if (line == null) return r.Reply("1059", Sjis.Num(2, 2));
            if (open.Any(l => l.Int("batch") < line.Int("batch"))) return r.Reply("1059", Sjis.Num(1, 2));
            line["status"] = "done";
            line["lot"] = r.Text(26, 16);
            line["worker"] = r.Text(42, 16);
            Journal(r);
            return r.Reply("1059", Sjis.Num(0, 2));
        }

        // ---- stock posts ----
        // A blank shelf is the warehouse itself, not a shelf: Frm_Manage puts converted goods into the
        // destination warehouse without a shelf, and Frm_WareMove may move them from there onto one.

        /// <summary>AddStock, or for a blank shelf the warehouse's stock without a shelf.</summary>
        int Put(string item, string warehouse, string shelf, string lot, string period, long qty)
        {
            if (shelf != "") return AddStock(item, warehouse, shelf, lot, period, qty);
            var row = Stock(item, warehouse, "", lot).FirstOrDefault(s => Same(s["period"], period))
                ?? Data.Add("stock", new Dictionary<string, string> { { "warehouse", warehouse }, { "shelf", "" }, { "item", item },
                    { "lot", lot }, { "period", period }, { "inputDate", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) }, { "qty", "0" } });
            row["qty"] = (Qty(row, "qty") + qty).ToString(CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>TakeStock, or for a blank shelf from the lot's first row without a shelf (111 when none).</summary>
        int Take(string item, string warehouse, string shelf, string lot, long qty)
        {
            if (shelf != "") return TakeStock(item, warehouse, shelf, lot, qty);
            var row = Stock(item, warehouse, "", lot).FirstOrDefault();
            if (row == null) return NoShelf;
            row["qty"] = (Qty(row, "qty") - qty).ToString(CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>An item code not known yet (Frm_Manage's converted code, posted by 0043) becomes a new
        /// [items] row, a copy of the item with the same part number; false when there is none.</summary>
        bool AddConvertedItem(string item, string partNo)
        {
            var like = Data.Table("items").FirstOrDefault(i => Same(i["partNo"], partNo));
            if (like == null) return false;
            var copy = Data.Table("items").Columns.ToDictionary(c => c, c => like[c]);
            copy["code"] = item;
            Data.Add("items", copy);
            return true;
        }

        /// <summary>0061 (mac2 item16 partNo32, from warehouse2 shelf10, to warehouse2 shelf10, lot16 period16
        /// qty6, 8 spaces) -> 1051 mac2 + status3: moves qty of the lot from shelf to shelf. 111 a shelf does
        /// not exist, 112 the destination is not free and does not hold the item; nothing moves then.</summary>
        string WareMove(Request r)
        {
            string item = r.Text(2, 16), from = r.Text(50, 2), fromShelf = r.Text(52, 10), lot = r.Text(74, 16);
            long qty = r.Int(106, 6);
            bool missing = fromShelf != "" ? Shelf(from, fromShelf) == null : Stock(item, from, "", lot).Count == 0;
            int code = missing ? NoShelf
                : Put(item, r.Text(62, 2), r.Text(64, 10), lot, r.Text(90, 16), qty);
            if (code == 0)
                code = Take(item, from, fromShelf, lot, qty);
            if (code == 0) Journal(r);
            return r.Status("1051", code);
        }
    }
}
