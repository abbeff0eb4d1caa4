// Stand-in for the warehouse server, written from the client's callers: the start-up and login messages
// (Frm_Start.InitFrame, Frm_Login.InitData), parsed by DataLinkLayer.InsertArray / PackLayer.SeparateDataBlock.
// Request bodies all start with the mac (2 bytes).
using System;
using System.Globalization;
using System.Linq;

namespace WarehouseServer
{
    public partial class Server
    {
        [Handlers]
        void StartupHandlers()
        {
            On("0027", Workers);
            On("0091", Time);
            On("0050", Setting);
            On("0024", Destinations);
            On("0053", Captions);
            On("0022", Reasons);
            On("0025", Units);
            On("0026", Warehouses);
        }

        /// <summary>0027 -> 1067: NN rows of userID16 name12 password10 priority1 (one reply, not paged).</summary>
        string Workers(Request r) => r.Reply("1067", Sjis.List(Data.Table("workers").Select(w =>
            Sjis.Left(w["userID"], 16) + Sjis.Left(w["name"], 12) + Sjis.Left(w["password"], 10) + Sjis.Left(w["priority"], 1))));

        /// <summary>0091 -> 1096: mac2 yyyyMMddHHmm + 12 spaces (26 bytes), the current time.</summary>
        string Time(Request r) =>
            r.Reply("1096", Sjis.Left(r.Mac, 2) + DateTime.Now.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture));

        /// <summary>0050 (mac, slot1) -> 1070: flags at [2..20), then "name:length\n" extra-data fields.</summary>
        string Setting(Request r)
        {
            string slot = r.Text(2, 1);
            var s = Data.Find("settings", "slot", slot);
            if (s == null) return r.Nothing();
            Func<string, string> one = column => Sjis.Left(s[column], 1);
            string body = Sjis.Left(r.Mac, 2) + one("lotNo") + Sjis.Left(slot, 1) + one("checkPro") + one("isPrint")
                + one("isShip") + one("ifLog") + Sjis.Num(s.Int("maxPtNum"), 4) + Sjis.Left(s["version"], 4)
                + one("remainedPrint") + one("selectWare") + one("point") + " "
                + string.Concat(Data.Where("setting_fields", "slot", slot).Select(f => f["name"] + ":" + f.Int("length") + "\n"));
            return r.Reply("1070", body);
        }

        /// <summary>0024 (mac, rows received so far D4) -> 1064 with the next rows (id8 + name) that fit one
        /// reply; 1069 once none are left. The client keeps asking while it gets 1064, so never send 1064 "00".</summary>
        string Destinations(Request r)
        {
            var rest = Data.Table("destinations").Skip(r.Int(2, 4)).Select(d => Sjis.Left(d["id"], 8) + d["name"]);
            var page = Sjis.Fit(rest, Request.MaxBody);
            return page.Count == 0 ? r.NotFound(100) : r.Reply("1064", Sjis.List(page));
        }

        /// <summary>0053 -> 1073: 2 bytes, then captions 1..22 of 16 bytes each.</summary>
        string Captions(Request r)
        {
            var captions = Enumerable.Range(1, 22).Select(no =>
                Sjis.Left(Data.Find("captions", "no", no.ToString())?["caption"], 16));
            return r.Reply("1073", Sjis.Left(r.Mac, 2) + string.Concat(captions));
        }

        /// <summary>0022 -> 1062: NN rows of id4 + name (id 1xxx receiving, 2xxx shipping, other stocktaking).</summary>
        string Reasons(Request r) => r.Reply("1062", Sjis.List(Data.Table("reasons").Select(x => Sjis.Left(x["id"], 4) + x["name"])));

        /// <summary>0025 -> 1065: NN rows of id4 name10.</summary>
        string Units(Request r) => r.Reply("1065", Sjis.List(Data.Table("units").Select(u => Sjis.Left(u["id"], 4) + Sjis.Left(u["name"], 10))));

        /// <summary>0026 -> 1066: NN rows of code4 name20 orderType2 caseType2 freeLocal1 fifo1 mix1.</summary>
        string Warehouses(Request r) => r.Reply("1066", Sjis.List(Data.Table("warehouses").Select(w =>
            Sjis.Left(w["code"], 4) + Sjis.Left(w["name"], 20) + Sjis.Left(w["orderType"], 2) + Sjis.Left(w["caseType"], 2)
            + Sjis.Left(w["freeLocal"], 1) + Sjis.Left(w["fifo"], 1) + Sjis.Left(w["mix"], 1))));
    }
}
