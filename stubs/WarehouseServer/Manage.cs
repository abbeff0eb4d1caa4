// Part of the stand-in for the warehouse server, written from the client's callers: the messages of
// process management (Frm_Manage), warehouse move (Frm_WareMove) and input inspection (Frm_BatchCheck).
// Request layouts follow PackLayer.CombineBCR / MakeDataBlock, replies PackLayer.SeparateDataBlock and
// the screens that read them.
using System.Collections.Generic;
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
        }

        /// <summary>Open [process_lines] of a slip, by line.</summary>
        List<Row> OpenProcessLines(string slip) =>
            Data.Where("process_lines", l => l["slip"].Trim() == slip.Trim() && l["status"].Trim() != "done").OrderBy(l => l.Int("line")).ToList();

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
            var line = open.Where(l => l["material"].Trim() == r.Text(18, 8)).OrderBy(l => l.Int("batch")).FirstOrDefault();
            if (line == null) return r.Reply("1059", Sjis.Num(2, 2));
            if (open.Any(l => l.Int("batch") < line.Int("batch"))) return r.Reply("1059", Sjis.Num(1, 2));
            line["status"] = "done";
            line["lot"] = r.Text(26, 16);
            line["worker"] = r.Text(42, 16);
            Journal(r);
            return r.Reply("1059", Sjis.Num(0, 2));
        }
    }
}
