// Stand-in for the warehouse server, written from the client's callers: the frame layout follows
// PackLayer.CombineFix/CombineBCR/MakeDataBlock (requests) and PackLayer.Analyze (replies).
//
// Frame: STX mac(2) seq(1) LEN(4 digits) ID(4) BODY ETX, LEN = 4 + bytes of BODY, bytes in Shift-JIS.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WarehouseServer
{
    /// <summary>One request frame from the terminal, with reply builders that answer it.</summary>
    public class Request
    {
        public const byte STX = 0x02, ETX = 0x03;
        /// <summary>The client reads one reply of at most this many bytes (JwReceive(1024)).</summary>
        public const int MaxFrame = 1024;
        /// <summary>The largest body that fits a reply: MaxFrame less STX, mac, seq, LEN, ID and ETX.</summary>
        public const int MaxBody = MaxFrame - 13;
        /// <summary>Replies that Analyze reads as 26 bytes from frame offset 12, whatever LEN says.</summary>
        static readonly string[] Fixed26 = { "1096", "1099", "1047", "1048", "1049" };

        public string Mac { get; }
        public string Seq { get; }
        public string ID { get; }
        /// <summary>Everything between ID and ETX; usually starts with the mac. May contain '\n'.</summary>
        public string Body { get; }
        public byte[] BodyBytes { get; }
        /// <summary>The whole frame as received.</summary>
        public string Raw { get; }

        public Request(byte[] frame)
        {
            Raw = Sjis.Enc.GetString(frame);
            Mac = Sjis.Enc.GetString(frame, 1, 2);
            Seq = Sjis.Enc.GetString(frame, 3, 1);
            ID = Sjis.Enc.GetString(frame, 8, 4);
            BodyBytes = frame.Skip(12).Take(frame.Length - 13).ToArray();
            Body = Sjis.Enc.GetString(BodyBytes);
        }

        /// <summary>Body bytes [start, start+length) decoded; shorter or "" past the end.</summary>
        public string Slice(int start, int length) => Sjis.Slice(BodyBytes, start, length);
        public string Text(int start, int length) => Slice(start, length).Trim();
        public int Int(int start, int length) { int n; return int.TryParse(Text(start, length), out n) ? n : 0; }

        /// <summary>A whole reply frame with this request's mac and seq. The 26-byte replies
        /// (1096/1099/1047/1048/1049) get their body cut or padded to 26 bytes, so LEN 0030.</summary>
        public string Reply(string id, string body)
        {
            if (Fixed26.Contains(id)) body = Sjis.Left(body, 26);
            return (char)STX + Sjis.Left(Mac, 2) + Sjis.Left(Seq, 1) + Sjis.Num(4 + Sjis.Len(body), 4) + id + body + (char)ETX;
        }

        /// <summary>1099: "nothing" / "nothing more" / "failed", depending on the request.</summary>
        public string Nothing() => Reply("1099", Mac);

        /// <summary>A status reply: the client reads the code at sData[2,5) (0 ok, 111/112 refused, ...).</summary>
        public string Status(string id, int code) => Reply(id, Sjis.Left(Mac, 2) + Sjis.Num(code, 3));

        /// <summary>1069: Analyze takes the 3-digit code at frame offset 14 (121 = no stock, other = not found).</summary>
        public string NotFound(int code) => Reply("1069", Sjis.Left(Mac, 2) + Sjis.Num(code, 3));

        /// <summary>Takes the first whole frame out of the buffer, split by LEN (bodies may hold '\n');
        /// null while it is incomplete. Bytes that do not start a well-formed frame are dropped.</summary>
        public static Request Take(List<byte> buffer)
        {
            while (buffer.Count > 0)
            {
                int stx = buffer.IndexOf(STX);
                if (stx != 0)
                {
                    int drop = stx < 0 ? buffer.Count : stx;
                    Console.WriteLine("dropped " + drop + " bytes outside a frame");
                    buffer.RemoveRange(0, drop);
                    continue;
                }
                if (buffer.Count < 12) return null;
                var lenBytes = buffer.GetRange(4, 4);
                if (!lenBytes.All(b => b >= '0' && b <= '9') || int.Parse(Encoding.ASCII.GetString(lenBytes.ToArray())) < 4)
                {
                    Console.WriteLine("dropped a frame start with a bad LEN");
                    buffer.RemoveAt(0);
                    continue;
                }
                int size = int.Parse(Encoding.ASCII.GetString(lenBytes.ToArray())) + 9;
                if (buffer.Count < size) return null;
                if (buffer[size - 1] != ETX)
                {
                    Console.WriteLine("dropped a frame start without ETX at LEN+8");
                    buffer.RemoveAt(0);
                    continue;
                }
                var frame = buffer.GetRange(0, size).ToArray();
                buffer.RemoveRange(0, size);
                return new Request(frame);
            }
            return null;
        }
    }

    /// <summary>Shift-JIS (code page 932) widths and fields, as the client counts them.</summary>
    public static class Sjis
    {
        public static readonly Encoding Enc = Encoding.GetEncoding(932);

        public static int Len(string s) => Enc.GetByteCount(s ?? "");

        public static string Slice(byte[] bytes, int start, int length)
        {
            if (start < 0 || start >= bytes.Length) return "";
            return Enc.GetString(bytes, start, Math.Min(length, bytes.Length - start));
        }

        public static string Slice(string s, int start, int length) => Slice(Enc.GetBytes(s ?? ""), start, length);

        /// <summary>Text left-aligned in exactly width bytes: space padded, cut between characters.</summary>
        public static string Left(string s, int width)
        {
            string t = Cut(s ?? "", width);
            return t + new string(' ', width - Len(t));
        }

        /// <summary>Text right-aligned in exactly width bytes.</summary>
        public static string Right(string s, int width)
        {
            string t = Cut(s ?? "", width);
            return new string(' ', width - Len(t)) + t;
        }

        /// <summary>A number zero-padded to width digits; one that does not fit is an error.</summary>
        public static string Num(long n, int width)
        {
            string t = n.ToString("D" + width);
            if (t.Length > width) throw new ArgumentException(n + " does not fit " + width + " digits");
            return t;
        }

        /// <summary>A list body: NN then the rows, each ended by '\n'.</summary>
        public static string List(IEnumerable<string> rows)
        {
            var all = rows.ToList();
            return Num(all.Count, 2) + string.Concat(all.Select(r => r + "\n"));
        }

        /// <summary>The leading rows whose List body fits maxBody bytes (and NN &lt;= 99): one page.</summary>
        public static List<string> Fit(IEnumerable<string> rows, int maxBody)
        {
            var page = new List<string>();
            int bytes = 2;
            foreach (var r in rows)
            {
                bytes += Len(r) + 1;
                if (bytes > maxBody || page.Count == 99) break;
                page.Add(r);
            }
            return page;
        }

        static string Cut(string s, int width)
        {
            int used = 0, i = 0;
            for (; i < s.Length; i++)
            {
                int w = Enc.GetByteCount(s.Substring(i, 1));
                if (used + w > width) break;
                used += w;
            }
            return s.Substring(0, i);
        }
    }
}
