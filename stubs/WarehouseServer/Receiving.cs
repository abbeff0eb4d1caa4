// Part of the stand-in for the warehouse server, written from the client's callers: the receiving
// messages of BaseForm (DoOrderNo, GetOrderNOProcess, DoItemNo, GetNext, DoViewButtonFnV, Confirm),
// Frm_Nyuuko and Frm_FreeLocal, framed by PackLayer.CombineBCR / MakeDataBlock.
//
// 0031 opens a receiving slip for the terminal (its warehouse scope is kept per mac), 0001 / 0003 / 0033
// fetch its lines as 1041 / 1042 records (Stock.cs Record, plus the slot-1 extra data from
// [receiving_notes]). 0043 stages one received row (shelf, lot, period, quantity) per terminal;
// 0011 (slip) and 0012 (urgent) post the receipt: every staged row of the item is added to the
// stock (or, with none staged, as inspection sends it, the post's own place and quantity) and a
// slip line gets its quantity done and counts done. Status replies are 1051 with code 000 or
// 111 / 112 (shelf missing / not free).
using System;
using System.Collections.Generic;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        /// <summary>Per terminal: the open receiving slip and the warehouse it was opened for ("00" = all).</summary>
        readonly Dictionary<string, KeyValuePair<string, string>> receivingSlip = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>Per terminal: rows staged by 0043 until 0011 / 0012 posts them.</summary>
        readonly Dictionary<string, List<ReceivedRow>> receivedRows = new Dictionary<string, List<ReceivedRow>>();

        class ReceivedRow
        {
            public int Index;
            public string Item, Warehouse, Shelf, Lot, Period;
            public long Qty;
        }

        [Handlers]
        void ReceivingHandlers()
        {
            On("0031", OpenReceivingSlip);
            On("0001", NextReceivingLine);
            On("0003", ReceivingLineOfItem);
            On("0033", NeighbourReceivingLine);
            On("0043", StageReceivedRow);
            On("0011", PostSlipReceipt);
            On("0012", PostUrgentReceipt);
        }

        /// <summary>Open lines of a receiving slip (kind in) in the warehouse scope; null for another slip.</summary>
        List<Row> OpenReceivingLines(string slip, string scope)
        {
            var s = Slip(slip);
            if (s == null || s["kind"].Trim() != "in") return null;
            return Lines(s["slip"], scope).Where(l => !Done(l)).ToList();
        }

        /// <summary>A 1041 / 1042 record of a line: Stock.Record and the extra data of slot 1 (setting_fields).</summary>
        string ReceivingRecord(Request r, string id, Row line, string scope, bool withCode = true)
        {
            receivedRows.Remove(r.Mac);
            int width = Data.Where("setting_fields", "slot", "1").Sum(f => f.Int("length"));
            var note = Data.Table("receiving_notes").FirstOrDefault(n => Same(n["slip"], line["slip"]) && Same(n["line"], line["line"]));
            return r.Reply(id, Record(line, withCode, scope) + Sjis.Left(note?["note"], width));
        }

        /// <summary>0031 (mac, slip16, warehouse2, check1) -> 1041: the first open line of the slip in the
        /// warehouse ("00" = all), its part code blank when the slip's showCode is 0 (items are then scanned
        /// with 0003). Unknown slip, another kind or nothing open there: 1099.</summary>
        string OpenReceivingSlip(Request r)
        {
            string slip = r.Text(2, 16), scope = r.Text(18, 2);
            var open = OpenReceivingLines(slip, scope);
            if (open == null || open.Count == 0) return r.Nothing();
            receivingSlip[r.Mac] = new KeyValuePair<string, string>(slip, scope);
            return ReceivingRecord(r, "1041", open[0], scope, Slip(slip)["showCode"].Trim() != "0");
        }

        /// <summary>0001 (mac, blank16, warehouse2, check1) -> 1041: the next open line of the terminal's slip
        /// (0031), in its scope. None left: 1099.</summary>
        string NextReceivingLine(Request r)
        {
            KeyValuePair<string, string> at;
            if (!receivingSlip.TryGetValue(r.Mac, out at)) return r.Nothing();
            var open = OpenReceivingLines(at.Key, at.Value);
            if (open == null || open.Count == 0) return r.Nothing();
            return ReceivingRecord(r, "1041", open[0], at.Value);
        }

        /// <summary>0003 (mac, slip16, item16, warehouse2, check1) -> 1042: the first open line of the slip
        /// for the scanned item, in the slip's scope. Not on the slip (or done): 1099.</summary>
        string ReceivingLineOfItem(Request r)
        {
            string slip = r.Text(2, 16), item = r.Text(18, 16);
            string scope = ScopeOf(r.Mac, slip, r.Text(34, 2));
            var line = OpenReceivingLines(slip, scope)?.FirstOrDefault(l => Same(l["item"], item));
            return line == null ? r.Nothing() : ReceivingRecord(r, "1042", line, scope);
        }

        /// <summary>0033 (mac, slip16, item16, line8, position1, warehouse2, check1) -> 1041: the open line
        /// before (position 0, ▲) or after (1, ▼) the given line, in the slip's scope. None: 1099.</summary>
        string NeighbourReceivingLine(Request r)
        {
            string slip = r.Text(2, 16);
            int index = r.Int(34, 8);
            string scope = ScopeOf(r.Mac, slip, r.Text(43, 2));
            var open = OpenReceivingLines(slip, scope);
            if (open == null) return r.Nothing();
            var line = r.Slice(42, 1) == "0" ? open.LastOrDefault(l => l.Int("line") < index) : open.FirstOrDefault(l => l.Int("line") > index);
            return line == null ? r.Nothing() : ReceivingRecord(r, "1041", line, scope);
        }

        /// <summary>The scope the terminal opened the slip with, else the warehouse the request names.</summary>
        string ScopeOf(string mac, string slip, string warehouse)
        {
            KeyValuePair<string, string> at;
            return receivingSlip.TryGetValue(mac, out at) && Same(at.Key, slip) ? at.Value : warehouse;
        }

        /// <summary>0043 (mac, item16, partNo32, slip16, line8, place12, lot16, index8, edit1, mode1, worker16,
        /// period16, reason4, qty6) -> 1051 status. edit 0 = a new row (index 1 starts a new receipt),
        /// 1 = change row index, 2 = delete it. A missing shelf is 111, a shelf that is not free 112.</summary>
        string StageReceivedRow(Request r)
        {
            var row = new ReceivedRow {
                Item = r.Text(2, 16), Warehouse = r.Text(74, 2), Shelf = r.Text(76, 10), Lot = r.Text(86, 16),
                Index = r.Int(102, 8), Period = r.Text(128, 16), Qty = r.Int(148, 6) };
            string edit = r.Slice(110, 1);
            if (Item(row.Item) == null && !AddConvertedItem(row.Item, r.Text(18, 32))) return r.NotFound(NoItem);
            if (edit != "2" && row.Shelf != "")
            {
                int code = PlaceCode(row.Item, row.Warehouse, row.Shelf);
                if (code != 0) return r.Status("1051", code);
            }
            List<ReceivedRow> rows;
            if (!receivedRows.TryGetValue(r.Mac, out rows) || (edit == "0" && row.Index == 1))
                receivedRows[r.Mac] = rows = new List<ReceivedRow>();
            rows.RemoveAll(x => x.Index == row.Index);
            if (edit != "2") rows.Add(row);
            Journal(r);
            return r.Status("1051", 0);
        }

        /// <summary>0011 slip receipt (place12 @0, item16 @12, check1 @60, line8 @183, slip16 @191, period16
        /// @223, qty6 @245, rows2 @254) -> 1051 status: adds the staged rows to the stock and marks the line
        /// done with the quantity.</summary>
        string PostSlipReceipt(Request r)
        {
            var line = Lines(r.Text(191, 16)).FirstOrDefault(l => l.Int("line") == r.Int(183, 8) && Same(l["item"], r.Text(12, 16)));
            if (line == null) return r.Nothing();
            int code = Receive(r, r.Text(12, 16), r.Text(0, 12), r.Text(223, 16), r.Int(245, 6));
            if (code != 0) return r.Status("1051", code);
            line["done"] = (Qty(line, "done") + r.Int(245, 6)).ToString();
            line["status"] = "done";
            Journal(r);
            return r.Status("1051", 0);
        }

        /// <summary>0012 urgent receipt (place12 @0, item16 @12, check1 @60, reason4 @117, period16 @223,
        /// qty6 @245, rows2 @254) -> 1051 status: adds the staged rows to the stock.</summary>
        string PostUrgentReceipt(Request r)
        {
            if (Item(r.Text(12, 16)) == null) return r.NotFound(NoItem);
            int code = Receive(r, r.Text(12, 16), r.Text(0, 12), r.Text(223, 16), r.Int(245, 6));
            if (code != 0) return r.Status("1051", code);
            Journal(r);
            return r.Status("1051", 0);
        }

        /// <summary>Adds the terminal's staged rows of the item to the stock, or with none staged the
        /// quantity at the post's place (warehouse2 + shelf10); the staged rows are then dropped.</summary>
        int Receive(Request r, string item, string place, string period, long qty)
        {
            List<ReceivedRow> rows;
            receivedRows.TryGetValue(r.Mac, out rows);
            rows = (rows ?? new List<ReceivedRow>()).Where(x => Same(x.Item, item)).ToList();
            if (rows.Count == 0)
                rows.Add(new ReceivedRow { Item = item, Warehouse = Sjis.Slice(place, 0, 2).Trim(), Shelf = Sjis.Slice(place, 2, 10).Trim(),
                    Lot = "", Period = period, Qty = qty });
            foreach (var x in rows.Where(x => x.Shelf != ""))
            {
                int code = PlaceCode(x.Item, x.Warehouse, x.Shelf);
                if (code != 0) return code;
            }
            foreach (var x in rows)
                Put(x.Item, x.Warehouse, x.Shelf, x.Lot, x.Period, x.Qty);
            receivedRows.Remove(r.Mac);
            return 0;
        }
    }
}
