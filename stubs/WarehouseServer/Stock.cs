// Stand-in for the warehouse server, written from the client's callers: the shared stock core (items,
// shelves, stock, slips, slip lines) that every job builds on, and the messages 0021 0009 0045 0051 0052.
// Layouts follow PackLayer.SeparateDataBlock / DataLinkLayer.InsertArray and their callers in BaseForm,
// Frm_FreeLocal, Frm_Nyuuko, Frm_MixWare, Frm_Manage, Frm_WareMove and Frm_SelectWare.
//
// Helpers for the job files (quantities are integers x 10^point; codes are compared trimmed):
//   Row Item(string code)                                 the [items] row, or null
//   Row Shelf(string warehouse, string shelf)             the [shelves] row, or null
//   List<Row> Stock(string item, string warehouse = null, string shelf = null, string lot = null)
//                                                         [stock] rows, null = any; in 0026 warehouse
//                                                         order, then inputDate, shelf, lot (FIFO)
//   long StockQty(string item, string warehouse = null, string shelf = null, string lot = null)
//   int PlaceCode(item, warehouse, shelf)                  0, 111 or 112 as AddStock would answer
//   int AddStock(item, warehouse, shelf, lot, period, long qty)   0 ok, 111 no such shelf,
//                                                         112 shelf not free (free 0 and the item not on it)
//   int TakeStock(item, warehouse, shelf, lot, long qty)  0 ok, 111 no such shelf; takes FIFO from the
//                                                         item's rows on the shelf (lot blank = any lot);
//                                                         what is missing is taken from the last row,
//                                                         which goes negative (the client lets users
//                                                         confirm shipping more than the stock)
//   Row Slip(string slip)                                 the [slips] row, or null
//   List<Row> Lines(string slip, string warehouse = null) its [slip_lines] by line; warehouse null,
//                                                         blank or "00" = all warehouses
//   bool Done(Row line)                                   status is "done", or the line's check slip
//                                                         belongs to a destination closed by 0018 flag 1
//   string Record(Row line, bool withCode = true, string scope = null, IDictionary<string,string> set = null)
//                                                         sData of 1041/1042/1045 for a slip line:
//                                                         withCode false blanks part_code (0031/0032 of
//                                                         a slip with showCode 0); scope = the warehouse
//                                                         the slip was opened for (lines in all / done
//                                                         count there; null/"00" = all); set overrides
//                                                         fields by their cStruct name, values placed as
//                                                         given, e.g. { "subNumber", Digits(done, 8) }.
//                                                         Defaults: scale_no = qty, his_num = done,
//                                                         data_no = subNumber = the item's qty on the
//                                                         line's shelf (all lots), Lot2 = the slip's
//                                                         destination, Lot1 (reason) blank, LM1 = line,
//                                                         LM2 = slip, no extra data
//   string ItemRecord(Row item, Row stock, string warehouse, string shelf, bool spare = false)
//                                                         sData of 1061; stock may be null (no stock);
//                                                         spare: div_no "1", the item has a 予備 place
//   static long Qty(Row row, string column)               a cell as a long (0 when blank)
//   static string Digits(long n, int width)               zero-padded digits, negatives as 0
//   const int NoItem 120 (1069: unknown item), NoStock 121, NoShelf 111, ShelfNotFree 112
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        /// <summary>1069 code for an unknown item (121 = no stock, per the client).</summary>
        public const int NoItem = 120, NoStock = 121, NoShelf = 111, ShelfNotFree = 112;

        /// <summary>Terminals (mac) whose last 0021 answer was the item's place in its next warehouse (予備).</summary>
        readonly HashSet<string> spareShown = new HashSet<string>();

        [Handlers]
        void StockHandlers()
        {
            On("0021", ItemLookup);
            On("0009", ItemSearch);
            On("0045", ShelfLotList);
            On("0051", StopLine);
            On("0052", SlipCounts);
        }

        // ---- helpers ----

        public static long Qty(Row row, string column)
        {
            long n;
            return long.TryParse(row[column].Trim(), out n) ? n : 0;
        }

        static bool Same(string a, string b) => (a ?? "").Trim() == (b ?? "").Trim();
        static bool AllWarehouses(string w) => string.IsNullOrWhiteSpace(w) || w.Trim() == "00";

        public Row Item(string code) => Data.Table("items").FirstOrDefault(i => Same(i["code"], code));

        public Row Shelf(string warehouse, string shelf) =>
            Data.Table("shelves").FirstOrDefault(s => Same(s["warehouse"], warehouse) && Same(s["shelf"], shelf));

        int WarehouseOrder(string code)
        {
            var all = Data.Table("warehouses");
            int i = all.FindIndex(w => Same(w["code"], code));
            return i < 0 ? all.Count : i;
        }

        public List<Row> Stock(string item, string warehouse = null, string shelf = null, string lot = null) =>
            Data.Table("stock").Where(s => Same(s["item"], item)
                    && (warehouse == null || Same(s["warehouse"], warehouse))
                    && (shelf == null || Same(s["shelf"], shelf))
                    && (lot == null || Same(s["lot"], lot)))
                .OrderBy(s => WarehouseOrder(s["warehouse"])).ThenBy(s => s["inputDate"].Trim(), StringComparer.Ordinal)
                .ThenBy(s => s["shelf"].Trim(), StringComparer.Ordinal).ThenBy(s => s["lot"].Trim(), StringComparer.Ordinal)
                .ToList();

        public long StockQty(string item, string warehouse = null, string shelf = null, string lot = null) =>
            Stock(item, warehouse, shelf, lot).Sum(s => Qty(s, "qty"));

        /// <summary>Whether the item may be put on the shelf: 0, 111 no such shelf, 112 a shelf that is not
        /// free and does not hold the item yet.</summary>
        public int PlaceCode(string item, string warehouse, string shelf)
        {
            var place = Shelf(warehouse, shelf);
            if (place == null) return NoShelf;
            return place["free"].Trim() != "1" && Stock(item, warehouse, shelf).Count == 0 ? ShelfNotFree : 0;
        }

        public int AddStock(string item, string warehouse, string shelf, string lot, string period, long qty)
        {
            int code = PlaceCode(item, warehouse, shelf);
            if (code != 0) return code;
            var here = Stock(item, warehouse, shelf);
            var row = here.FirstOrDefault(s => Same(s["lot"], lot) && Same(s["period"], period));
            if (row == null)
                row = Data.Add("stock", new Dictionary<string, string> {
                    { "warehouse", warehouse.Trim() }, { "shelf", shelf.Trim() }, { "item", item.Trim() },
                    { "lot", (lot ?? "").Trim() }, { "period", (period ?? "").Trim() },
                    { "inputDate", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) }, { "qty", "0" } });
            row["qty"] = (Qty(row, "qty") + qty).ToString(CultureInfo.InvariantCulture);
            return 0;
        }

        public int TakeStock(string item, string warehouse, string shelf, string lot, long qty)
        {
            if (Shelf(warehouse, shelf) == null) return NoShelf;
            var rows = Stock(item, warehouse, shelf, string.IsNullOrWhiteSpace(lot) ? null : lot);
            if (rows.Count == 0)
                rows.Add(Data.Add("stock", new Dictionary<string, string> {
                    { "warehouse", warehouse.Trim() }, { "shelf", shelf.Trim() }, { "item", item.Trim() },
                    { "lot", (lot ?? "").Trim() }, { "period", "" },
                    { "inputDate", DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture) }, { "qty", "0" } }));
            foreach (var row in rows)
            {
                long take = row == rows.Last() ? qty : Math.Min(qty, Math.Max(0, Qty(row, "qty")));
                row["qty"] = (Qty(row, "qty") - take).ToString(CultureInfo.InvariantCulture);
                qty -= take;
            }
            return 0;
        }

        public Row Slip(string slip) => Data.Table("slips").FirstOrDefault(s => Same(s["slip"], slip));

        public List<Row> Lines(string slip, string warehouse = null) =>
            Data.Table("slip_lines").Where(l => Same(l["slip"], slip) && (AllWarehouses(warehouse) || Same(l["warehouse"], warehouse)))
                .OrderBy(l => l.Int("line")).ToList();

        public bool Done(Row line) => line["status"].Trim() == "done"
            || Slip(line["slip"]) is Row slip && slip["kind"].Trim() == "check" && DestinationClosed(slip["destination"]);

        /// <summary>A number in exactly width digits; negatives show as 0 (the client parses digits only).</summary>
        public static string Digits(long n, int width) => Sjis.Num(Math.Max(0, n), width);

        /// <summary>Fields of the 1041/1042/1045 sData in SeparateDataBlock order (cStruct name, bytes).</summary>
        static readonly KeyValuePair<string, int>[] RecordFields = Fields(
            "self_no 12 part_code 16 part_no 32 part_name_div 1 part_name 56 Lot1 4 Lot2 12 his_num 8 unit_weight 8 "
            + "inst_no 8 scale_no 6 print_div 1 stock_no 1 data_no 8 part_rs 8 true_weight 2 LM1 8 LM2 16 div_no 16 "
            + "period 16 emp_div 6 space1 6 result_no 1 subLot 16 subNumber 8 data_div 2");

        /// <summary>Fields of the 1061 sData in SeparateDataBlock order (cStruct name it lands in, bytes).</summary>
        static readonly KeyValuePair<string, int>[] ItemFields = Fields(
            "self_no 16 part_code 32 part_no 1 part_name_div 56 part_name 8 Lot1 12 Lot2 1 unit_weight 8 inst_no 8 "
            + "scale_no 8 print_div 4 stock_no 8 data_no 12 part_rs 8 true_weight 1 LM1 2 LM2 9 div_no 1 emp_div 16 "
            + "space1 8 period 16 subLot 16 subNumber 8 data_div 1");

        static KeyValuePair<string, int>[] Fields(string spec)
        {
            var t = spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return Enumerable.Range(0, t.Length / 2).Select(i => new KeyValuePair<string, int>(t[2 * i], int.Parse(t[2 * i + 1]))).ToArray();
        }

        static string Build(KeyValuePair<string, int>[] fields, IDictionary<string, string> values, IDictionary<string, string> set)
        {
            string v;
            return string.Concat(fields.Select(f =>
                Sjis.Left(set != null && set.TryGetValue(f.Key, out v) ? v : values.TryGetValue(f.Key, out v) ? v : "", f.Value)));
        }

        public string Record(Row line, bool withCode = true, string scope = null, IDictionary<string, string> set = null)
        {
            var item = Item(line["item"]) ?? new Row(Data.Table("items"));
            var slip = Slip(line["slip"]) ?? new Row(Data.Table("slips"));
            var lines = Lines(line["slip"], scope);
            long stock = StockQty(line["item"], line["warehouse"], line["shelf"]);
            var values = new Dictionary<string, string> {
                { "self_no", Sjis.Left(line["warehouse"].Trim(), 2) + line["shelf"].Trim() },
                { "part_code", withCode ? line["item"].Trim() : "" },
                { "part_no", item["partNo"] }, { "part_name_div", "0" }, { "part_name", item["name"] },
                { "Lot2", slip["destination"] },
                { "his_num", Digits(Qty(line, "done"), 8) },
                { "unit_weight", Sjis.Left(item["caseUnit"], 4) + Sjis.Left(item["looseUnit"], 4) },
                { "scale_no", Digits(Qty(line, "qty"), 6) }, { "print_div", "0" }, { "stock_no", "0" },
                { "data_no", Digits(stock, 8) }, { "part_rs", Digits(Math.Max(1, Qty(item, "perCase")), 8) }, { "true_weight", "00" },
                { "LM1", Digits(line.Int("line"), 8) }, { "LM2", line["slip"].Trim() },
                { "period", line["period"] }, { "emp_div", Digits(lines.Count, 6) }, { "space1", Digits(lines.Count(Done), 6) },
                { "result_no", "0" }, { "subLot", line["lot"] }, { "subNumber", Digits(stock, 8) }, { "data_div", "00" },
            };
            return Build(RecordFields, values, set);
        }

        public string ItemRecord(Row item, Row stock, string warehouse, string shelf, bool spare = false)
        {
            long qty = StockQty(item["code"], warehouse, shelf);
            var values = new Dictionary<string, string> {
                { "self_no", item["code"] }, { "part_code", item["partNo"] }, { "part_no", "0" }, { "part_name_div", item["name"] },
                { "Lot1", Sjis.Left(warehouse, 2) + shelf }, { "unit_weight", Digits(qty, 8) },
                { "data_no", "    " + Sjis.Left(item["caseUnit"], 4) + Sjis.Left(item["looseUnit"], 4) },
                { "part_rs", Digits(Math.Max(1, Qty(item, "perCase")), 8) }, { "true_weight", "0" }, { "div_no", spare ? "1" : "0" },
                { "space1", Digits(0, 8) }, { "period", stock?["period"] }, { "subLot", stock?["lot"] }, { "subNumber", Digits(qty, 8) },
                { "data_div", "0" },
            };
            return Build(ItemFields, values, null);
        }

        // ---- handlers ----

        /// <summary>0021 (mac, item16, kind1) -> 1061 with the item at its first stock place (0026 warehouse
        /// order, then oldest inputDate). Kinds 1 / 4 (receive, receive inspection) take any place the item
        /// has a stock row (qty 0 included), else the first free-location warehouse with a blank shelf;
        /// the other kinds (2 ship, 3 stocktake, 5 ship inspection) need qty > 0, else 1069 121.
        /// Unknown item: 1069 120. div_no is "1" (the client shows 予備) when the item also has a place in
        /// a later warehouse. 予備 and 稼動 ask the same 0021 again (the client sends one byte of the mode
        /// "12" / "11"): a 0021 that repeats the terminal's previous request with a new seq answers that
        /// place, and the next one the first place again.</summary>
        string ItemLookup(Request r)
        {
            var item = Item(r.Text(2, 16));
            if (item == null) return r.NotFound(NoItem);
            string kind = r.Slice(18, 1);
            bool receive = kind == "1" || kind == "4";
            var rows = Stock(item["code"]).Where(s => receive || Qty(s, "qty") > 0).ToList();
            if (rows.Count == 0)
            {
                var w = Data.Table("warehouses").FirstOrDefault(x => x["freeLocal"].Trim() == "1") ?? Data.Table("warehouses").FirstOrDefault();
                if (!receive || w == null) return r.NotFound(NoStock);
                return r.Reply("1061", ItemRecord(item, null, w["code"].Trim(), ""));
            }
            var spare = rows.FirstOrDefault(s => !Same(s["warehouse"], rows[0]["warehouse"]));
            KeyValuePair<string, string> prev;
            bool again = last.TryGetValue(r.Mac, out prev) && prev.Key.Substring(4) == r.Raw.Substring(4);
            var at = again && !spareShown.Contains(r.Mac) ? spare ?? rows[0] : rows[0];
            if (at == spare) spareShown.Add(r.Mac); else spareShown.Remove(r.Mac);
            return r.Reply("1061", ItemRecord(item, at, at["warehouse"].Trim(), at["shelf"].Trim(), spare != null));
        }

        /// <summary>0009 (mac, text16) -> 0020: mac2, count2, item codes of 16 bytes (items whose code or
        /// part number contains the text). More than 60: count "-1" (the client says so). None: 1099.</summary>
        string ItemSearch(Request r)
        {
            string text = r.Text(2, 16);
            var found = Data.Table("items").Where(i => text != "" && (i["code"].Contains(text) || i["partNo"].Contains(text)))
                .Select(i => Sjis.Left(i["code"].Trim(), 16)).ToList();
            if (found.Count == 0) return r.Nothing();
            if (found.Count > 60) return r.Reply("0020", Sjis.Left(r.Mac, 2) + "-1");
            return r.Reply("0020", Sjis.Left(r.Mac, 2) + Sjis.Num(found.Count, 2) + string.Concat(found));
        }

        /// <summary>0045 (mac, item16, partNo32, warehouse2, last row's key shelf10 lot16 qty8 inputDate24)
        /// -> 1046: item16 partNo32, name56, perCase8, warehouse2, N2, then N rows of shelf10 lot16 qty8
        /// inputDate24 period16, each ended by '\n'. Rows: the item's stock (qty > 0) in the warehouse, one
        /// per shelf and lot; a free-location warehouse adds its free shelves that hold nothing (lot blank,
        /// qty 0). Sorted by the key; a page holds the next 10 after the key (N &lt; 10 ends the paging).
        /// Unknown item or warehouse: 1099.</summary>
        string ShelfLotList(Request r)
        {
            var item = Item(r.Text(2, 16));
            string warehouse = r.Text(50, 2);
            var wh = Data.Table("warehouses").FirstOrDefault(w => Same(w["code"], warehouse));
            if (item == null || wh == null) return r.Nothing();
            var rows = Stock(item["code"], warehouse).Where(s => Qty(s, "qty") > 0)
                .Select(s => Sjis.Left(s["shelf"].Trim(), 10) + Sjis.Left(s["lot"].Trim(), 16) + Digits(Qty(s, "qty"), 8)
                    + Sjis.Left(s["inputDate"].Trim(), 24) + Sjis.Left(s["period"].Trim(), 16)).ToList();
            if (wh["freeLocal"].Trim() == "1")
                rows.AddRange(Data.Table("shelves").Where(s => Same(s["warehouse"], warehouse) && s["free"].Trim() == "1"
                        && !Data.Table("stock").Any(x => Same(x["warehouse"], warehouse) && Same(x["shelf"], s["shelf"]) && Qty(x, "qty") > 0))
                    .Select(s => Sjis.Left(s["shelf"].Trim(), 10) + Sjis.Left("", 16) + Digits(0, 8) + Sjis.Left("", 24) + Sjis.Left("", 16)));
            string key = r.Slice(52, 58);
            bool first = key == new string('0', 10) + new string(' ', 16) + new string('0', 8) + new string(' ', 24);
            var page = rows.OrderBy(x => Sjis.Slice(x, 0, 58), StringComparer.Ordinal)
                .Where(x => first || string.CompareOrdinal(Sjis.Slice(x, 0, 58), key) > 0).Take(10).ToList();
            string head = Sjis.Left(item["code"].Trim(), 16) + Sjis.Left(item["partNo"], 32) + Sjis.Left(item["name"], 56)
                + Digits(Math.Max(1, Qty(item, "perCase")), 8) + Sjis.Left(warehouse, 2);
            return r.Reply("1046", head + Sjis.List(page));
        }

        /// <summary>0051 stop (mac, slip16, warehouse2, line6, stopType1, mode1) -> 1071. Journaled; the
        /// slip line stays open.</summary>
        string StopLine(Request r)
        {
            Journal(r);
            return r.Reply("1071", Sjis.Left(r.Mac, 2));
        }

        /// <summary>0052 (mac, slip16, destination8, type1) -> 1072: mac2, lines in all 6, lines done 6, then per
        /// warehouse in 0026 order lines 6 + done 6. Type 1 = receiving slip (kind in), 2 = shipping (out),
        /// 3 = stocktaking (count), 4 = shipment inspection (check; a destination given must be the slip's).
        /// Unknown slip, other kind, no lines or all done: 1099.</summary>
        string SlipCounts(Request r)
        {
            var slip = Slip(r.Text(2, 16));
            string type = r.Slice(26, 1), destination = r.Text(18, 8);
            var kinds = new Dictionary<string, string> { { "1", "in" }, { "2", "out" }, { "3", "count" }, { "4", "check" } };
            string kind;
            if (slip == null || !kinds.TryGetValue(type, out kind) || slip["kind"].Trim() != kind) return r.Nothing();
            if (type == "4" && destination != "" && !Same(slip["destination"], destination)) return r.Nothing();
            var lines = Lines(slip["slip"]);
            if (lines.All(Done)) return r.Nothing();
            string body = Sjis.Left(r.Mac, 2) + Digits(lines.Count, 6) + Digits(lines.Count(Done), 6) + string.Concat(
                Data.Table("warehouses").Select(w => lines.Where(l => Same(l["warehouse"], w["code"])).ToList())
                    .Select(ls => Digits(ls.Count, 6) + Digits(ls.Count(Done), 6)));
            return r.Reply("1072", Sjis.Left(body, Math.Max(26, Sjis.Len(body))));
        }
    }
}
