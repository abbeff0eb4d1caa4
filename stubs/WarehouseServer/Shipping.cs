// Part of the stand-in for the warehouse server, written from the client's callers: the shipping messages
// of 出庫作業 / 出庫検品 (Frm_Syukko on BaseForm, Frm_MixWare type 2), framed by PackLayer.CombineBCR /
// MakeDataBlock and read back by PackLayer.Analyze / SeparateDataBlock and DataLinkLayer.SendOrderData /
// SendHisData. Slips, lines, stock and the 1042 record come from the stock core (Stock.cs).
//
// A terminal (mac) has one open shipping slip: 0032 opens it for a warehouse ("00" = all) and shows its first
// open line; 0004, 0002 and 0034 then move within the open lines of that slip and warehouse. A slip or record
// that is not there is answered 1048 (the client reads it as "no data").
//
// Posts: 0044 takes (or gives back) stock at the shelf and lot it names; 0013 counts a slip line done;
// 0014 records an urgent shipment. Every accepted post is journaled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        class ShipSlip { public string Slip, Scope; public int Line; }

        /// <summary>The open shipping slip per terminal (mac).</summary>
        readonly Dictionary<string, ShipSlip> shipping = new Dictionary<string, ShipSlip>();
        /// <summary>Quantity each 0044 entry took, by mac, kind, slip, line, item and entry index, so that a
        /// change ("1") or a delete ("2") of the entry gives the right quantity back.</summary>
        readonly Dictionary<string, long> shipped = new Dictionary<string, long>();

        [Handlers]
        void ShippingHandlers()
        {
            On("0032", OpenShipSlip);
            On("0004", ScanShipItem);
            On("0002", NextShipLine);
            On("0034", ViewShipLine);
            On("0044", ShipStock);
            On("0013", ShipLineDone);
            On("0014", ShipUrgent);
        }

        /// <summary>1048: no (more) shipping data; the client reads 26 bytes and gets no record.</summary>
        static string NoShipData(Request r) => r.Reply("1048", Sjis.Left(r.Mac, 2));

        List<Row> OpenLines(ShipSlip s) => Lines(s.Slip, s.Scope).Where(l => !Done(l)).ToList();

        string ShowLine(Request r, ShipSlip s, Row line, bool withCode)
        {
            s.Line = line.Int("line");
            shipping[r.Mac] = s;
            return r.Reply("1042", Record(line, withCode, s.Scope));
        }

        /// <summary>0032 (mac, slip16, warehouse2, check1) -> 1042 with the first open line of the shipping slip
        /// in that warehouse; its part code is blank when the slip has showCode 0 (items are scanned, 0004).</summary>
        string OpenShipSlip(Request r)
        {
            var slip = Slip(r.Text(2, 16));
            if (slip == null || slip["kind"].Trim() != "out") return NoShipData(r);
            var s = new ShipSlip { Slip = slip["slip"].Trim(), Scope = r.Text(18, 2) };
            var line = OpenLines(s).FirstOrDefault();
            return line == null ? NoShipData(r) : ShowLine(r, s, line, slip["showCode"].Trim() != "0");
        }

        /// <summary>0004 (mac, slip16, item16, warehouse2, check1) -> 1042 with the first open line of the
        /// slip for the scanned item (in the warehouse the slip was opened for).</summary>
        string ScanShipItem(Request r)
        {
            string slip = r.Text(2, 16), item = r.Text(18, 16);
            ShipSlip s;
            if (!shipping.TryGetValue(r.Mac, out s) || s.Slip != slip) s = new ShipSlip { Slip = slip, Scope = r.Text(34, 2) };
            if (Slip(slip)?["kind"].Trim() != "out") return NoShipData(r);
            var line = OpenLines(s).FirstOrDefault(l => Same(l["item"], item));
            return line == null ? NoShipData(r) : ShowLine(r, s, line, true);
        }

        /// <summary>0002 (mac, 16 blanks, warehouse2, check1) -> 1042 with the next open line after the one
        /// shown last; 1048 at the end of the slip.</summary>
        string NextShipLine(Request r)
        {
            ShipSlip s;
            if (!shipping.TryGetValue(r.Mac, out s)) return NoShipData(r);
            var line = OpenLines(s).FirstOrDefault(l => l.Int("line") > s.Line);
            return line == null ? NoShipData(r) : ShowLine(r, s, line, true);
        }

        /// <summary>0034 (mac, slip16, item16, index8, position1, warehouse2, check1) -> 1042 with the open line
        /// before (position 0, ▲) or after (1, ▼) the line index; 1048 when there is none.</summary>
        string ViewShipLine(Request r)
        {
            string slip = r.Text(2, 16);
            int index = r.Int(34, 8);
            bool up = r.Slice(42, 1) == "0";
            ShipSlip s;
            if (!shipping.TryGetValue(r.Mac, out s) || s.Slip != slip) s = new ShipSlip { Slip = slip, Scope = r.Text(43, 2) };
            if (Slip(slip)?["kind"].Trim() != "out") return NoShipData(r);
            var open = OpenLines(s);
            var line = up ? open.LastOrDefault(l => l.Int("line") < index) : open.FirstOrDefault(l => l.Int("line") > index);
            return line == null ? NoShipData(r) : ShowLine(r, s, line, true);
        }

        /// <summary>0044 (mac, item16, partNo32, slip16, line8, warehouse2 shelf10, lot16, index8, change1,
        /// kind1, worker16, period16, reason4, qty6) -> 1051 status. change 0 takes qty from the shelf and lot
        /// (lot blank: any lot on the shelf), 1 replaces what the same entry took, 2 gives it back; kind 1 =
        /// slip, 2 = urgent. More than the stock there (the user confirmed it) is taken all the same: the last
        /// row goes negative (TakeStock). Unknown shelf: 111, not journaled.</summary>
        string ShipStock(Request r)
        {
            string item = r.Text(2, 16), warehouse = r.Text(74, 2), shelf = r.Text(76, 10), lot = r.Text(86, 16);
            string change = r.Slice(110, 1);
            long qty = r.Int(148, 6);
            string key = string.Join("|", r.Mac, r.Slice(111, 1), r.Text(50, 16), r.Int(66, 8), item, r.Int(102, 8));
            long before;
            shipped.TryGetValue(key, out before);
            if (Item(item) == null || Shelf(warehouse, shelf) == null) return r.Status("1051", NoShelf);
            if (change == "2")
            {
                AddStock(item, warehouse, shelf, lot, r.Text(128, 16), before);
                shipped.Remove(key);
            }
            else
            {
                if (change != "1") before = 0;
                if (before > 0) AddStock(item, warehouse, shelf, lot, r.Text(128, 16), before);
                TakeStock(item, warehouse, shelf, lot, qty);
                shipped[key] = qty;
            }
            Journal(r);
            return r.Status("1051", 0);
        }

        /// <summary>0013 (the slip record: warehouse2 shelf10, item16, ..., inspection flag at 60, line8 at 183,
        /// slip16 at 191, qty6 at 245) -> 1053 status 0: the line counts the quantity and is done. Inspection
        /// (flag 1) counts the line without stock (it posts no 0044). Unknown line: 1099.</summary>
        string ShipLineDone(Request r)
        {
            string slip = r.Text(191, 16);
            int no = r.Int(183, 8);
            var line = Lines(slip).FirstOrDefault(l => l.Int("line") == no);
            if (line == null || Done(line) || Slip(slip)["kind"].Trim() != "out") return r.Nothing();
            line["done"] = (Qty(line, "done") + r.Int(245, 6)).ToString();
            line["status"] = "done";
            Journal(r);
            return r.Status("1053", 0);
        }

        /// <summary>0014 (urgent record: warehouse2 shelf10, item16, ..., destination8 at 121, qty6 at 245)
        /// -> 1053 status 0, journaled (the stock went with its 0044). Unknown item: 1099.</summary>
        string ShipUrgent(Request r)
        {
            if (Item(r.Text(12, 16)) == null) return r.Nothing();
            Journal(r);
            return r.Status("1053", 0);
        }
    }
}
