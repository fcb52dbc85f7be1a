// Stand-in for two outside web services of the app, neither part of this project nor reachable here:
// - the zip code search service that _802_ZipCodeWeb posts to (…/zipsearch.php, multipart fields search1 =
//   postcode, search2 = address, pw). It answers a JSON array of rows, each an object of the 12 values in the
//   order the client reads them, found in the small postcode table below.
// - the update site of _935_AutoUpDate (…/user/): SimpleLatestUpdate (appkey) gives the time of the newest file
//   in SITEFOLDER/<appkey> or NG, SimpleDownload?appkey= a zip built from that folder, SimpleUpload (appkey,
//   file) stores the file there (a zip is unpacked) and answers OK.
// Usage: webservices.exe [PORT [SITEFOLDER]] (default 58480, ./site); listens on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace webservices {
	static class Program {
		static readonly string[] Keys = { "zipcode", "prefcode", "prefkana", "addr1kana", "addr2kana", "pref", "addr1", "addr2", "addr3", "company", "companynamekana", "companyname" };
		static readonly string[][] Zips = {
			new[] { "0600000", "01", "ホッカイドウ", "サッポロシチュウオウク", "イカニケイサイガナイバアイ", "北海道", "札幌市中央区", "以下に掲載がない場合", "", "0", "", "" },
			new[] { "0600042", "01", "ホッカイドウ", "サッポロシチュウオウク", "オオドオリニシ（１－１９チョウメ）", "北海道", "札幌市中央区", "大通西（１～１９丁目）", "", "0", "", "" },
			new[] { "9800811", "04", "ミヤギケン", "センダイシアオバク", "イチバンチョウ", "宮城県", "仙台市青葉区", "一番町", "", "0", "", "" },
			new[] { "1000001", "13", "トウキョウト", "チヨダク", "チヨダ", "東京都", "千代田区", "千代田", "", "0", "", "" },
			new[] { "1000005", "13", "トウキョウト", "チヨダク", "マルノウチ（ツギノビルヲノゾク）", "東京都", "千代田区", "丸の内（次のビルを除く）", "", "0", "", "" },
			new[] { "1008994", "13", "トウキョウト", "チヨダク", "マルノウチ", "東京都", "千代田区", "丸の内", "２丁目７－２", "1", "トウキョウチュウオウユウビンキョク", "東京中央郵便局" },
			new[] { "1600022", "13", "トウキョウト", "シンジュクク", "シンジュク", "東京都", "新宿区", "新宿", "", "0", "", "" },
			new[] { "4600008", "23", "アイチケン", "ナゴヤシナカク", "サカエ", "愛知県", "名古屋市中区", "栄", "", "0", "", "" },
			new[] { "6008216", "26", "キョウトフ", "キョウトシシモギョウク", "ヒガシシオコウジチョウ", "京都府", "京都市下京区", "東塩小路町", "", "0", "", "" },
			new[] { "6008216", "26", "キョウトフ", "キョウトシシモギョウク", "カラスマドオリシチジョウサガルヒガシシオコウジチョウ", "京都府", "京都市下京区", "烏丸通七条下る東塩小路町", "", "0", "", "" },
			new[] { "5300001", "27", "オオサカフ", "オオサカシキタク", "ウメダ", "大阪府", "大阪市北区", "梅田", "", "0", "", "" },
			new[] { "8100001", "40", "フクオカケン", "フクオカシチュウオウク", "テンジン", "福岡県", "福岡市中央区", "天神", "", "0", "", "" },
		};
		static string site;

		class Part {
			public string FileName;
			public byte[] Data;
		}

		static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 58480;
			site = args.Length > 1 ? args[1] : "site";
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("webservices: listening on http://127.0.0.1:" + port + "/, site folder " + Path.GetFullPath(site));
			while (true) {
				HttpListenerContext ctx = listener.GetContext();
				// Each connection serves one request: a kept-alive one was at times reused by Mono's client as the
				// stand-in closed it, and the next post or download was lost.
				ctx.Response.KeepAlive = false;
				try {
					Handle(ctx);
				} catch (Exception e) {
					Console.Error.WriteLine("webservices: " + e.Message);
					ctx.Response.StatusCode = 500;
				}
				try { ctx.Response.Close(); } catch (Exception) { }
			}
		}

		static void Handle(HttpListenerContext ctx) {
			string path = ctx.Request.Url.AbsolutePath;
			Dictionary<string, Part> form = ReadForm(ctx.Request);
			string appkey = Value(form, "appkey") ?? ctx.Request.QueryString["appkey"] ?? "";
			string dir = Path.Combine(site, Regex.IsMatch(appkey, @"^\w+$") ? appkey : "-");
			bool published = Directory.Exists(dir) && Directory.GetFiles(dir).Length > 0;
			switch (path.Substring(path.LastIndexOf('/') + 1)) {
				case "zipsearch.php":
					Reply(ctx, "application/json", ZipSearch(Value(form, "search1") ?? "", Value(form, "search2") ?? ""));
					break;
				case "SimpleLatestUpdate":
					Reply(ctx, "text/plain", published ? Directory.GetFiles(dir).Max(f => File.GetLastWriteTime(f)).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) : "NG");
					break;
				case "SimpleDownload":
					if (published) Reply(ctx, "application/zip", ZipFolder(dir)); else ctx.Response.StatusCode = 404;
					break;
				case "SimpleUpload":
					Part file;
					if (dir.EndsWith("-") || !form.TryGetValue("file", out file) || string.IsNullOrEmpty(file.FileName)) {
						Reply(ctx, "text/plain", "NG");
						break;
					}
					Directory.CreateDirectory(dir);
					if (file.FileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) {
						using (var zip = new ZipArchive(new MemoryStream(file.Data)))
							foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name.Length > 0))
								using (Stream s = e.Open(), o = File.Create(Path.Combine(dir, e.Name))) s.CopyTo(o);
					} else {
						File.WriteAllBytes(Path.Combine(dir, Path.GetFileName(file.FileName)), file.Data);
					}
					Reply(ctx, "text/plain", "OK");
					break;
				default:
					ctx.Response.StatusCode = 404;
					break;
			}
		}

		// By code: every row whose code begins with the digits given. By address: every row under the address
		// given, or else the rows that name the longest part of it (the catch-all row of a city when no town fits).
		static string ZipSearch(string code, string addr) {
			string digits = Regex.Replace(code, "[^0-9]", ""), q = Regex.Replace(addr, @"\s", "");
			IEnumerable<string[]> hits = new string[0][];
			if (code.Trim().Length > 0) {
				if (digits.Length > 0) hits = Zips.Where(z => z[0].StartsWith(digits, StringComparison.Ordinal));
			} else if (q.Length > 0) {
				hits = Zips.Where(z => Places(z).Any(p => p.StartsWith(q, StringComparison.Ordinal))).ToList();
				int best = Zips.Max(z => Depth(z, q));
				if (!hits.Any() && best >= 0) hits = Zips.Where(z => Depth(z, q) == best);
			}
			return "[" + string.Join(",", hits.Select(z => "{" + string.Join(",", z.Select((v, i) => Json(Keys[i]) + ":" + Json(v))) + "}")) + "]";
		}

		// A row's address as written with and without the prefecture: the town without its note in
		// parentheses (none for the catch-all row), then a company's street.
		static string[] Places(string[] z) {
			string town = z[7] == "以下に掲載がない場合" ? "" : Regex.Replace(z[7], "（.*）", "") + z[8];
			return new[] { z[5] + z[6] + town, z[6] + town };
		}

		static int Depth(string[] z, string q) {
			string[] p = Places(z);
			return p.Any(x => q.StartsWith(x, StringComparison.Ordinal)) ? p[1].Length : -1;
		}

		static string Json(string s) {
			return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		static byte[] ZipFolder(string dir) {
			using (var ms = new MemoryStream()) {
				using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true)) {
					foreach (string f in Directory.GetFiles(dir)) {
						ZipArchiveEntry e = zip.CreateEntry(Path.GetFileName(f));
						e.LastWriteTime = File.GetLastWriteTime(f);
						using (Stream o = e.Open()) {
							byte[] b = File.ReadAllBytes(f);
							o.Write(b, 0, b.Length);
						}
					}
				}
				return ms.ToArray();
			}
		}

		static void Reply(HttpListenerContext ctx, string type, string text) {
			Reply(ctx, type + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
		}

		static void Reply(HttpListenerContext ctx, string type, byte[] data) {
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = data.Length;
			ctx.Response.OutputStream.Write(data, 0, data.Length);
		}

		static string Value(Dictionary<string, Part> form, string name) {
			Part p;
			return form.TryGetValue(name, out p) ? Encoding.UTF8.GetString(p.Data) : null;
		}

		// Fields of an urlencoded or a multipart/form-data body; the first value of a name counts.
		static Dictionary<string, Part> ReadForm(HttpListenerRequest req) {
			var form = new Dictionary<string, Part>();
			byte[] body;
			using (var ms = new MemoryStream()) {
				req.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			Match boundary = Regex.Match(req.ContentType ?? "", "boundary=\"?([^\";]+)");
			if (!boundary.Success) {
				foreach (string kv in Encoding.UTF8.GetString(body).Split('&')) {
					int i = kv.IndexOf('=');
					string name = i > 0 ? Uri.UnescapeDataString(kv.Substring(0, i).Replace('+', ' ')) : "";
					if (name.Length > 0 && !form.ContainsKey(name))
						form[name] = new Part { Data = Encoding.UTF8.GetBytes(Uri.UnescapeDataString(kv.Substring(i + 1).Replace('+', ' '))) };
				}
				return form;
			}
			byte[] data = new byte[] { 13, 10 }.Concat(body).ToArray(); // so that every delimiter is CRLF--boundary
			byte[] delim = Encoding.ASCII.GetBytes("\r\n--" + boundary.Groups[1].Value), headEnd = { 13, 10, 13, 10 };
			for (int pos = IndexOf(data, delim, 0); pos >= 0;) {
				int start = pos + delim.Length, head = IndexOf(data, headEnd, start);
				int next = head < 0 ? -1 : IndexOf(data, delim, head + 4);
				if (next < 0) break; // "--" after the last delimiter, or a cut body
				string headers = Encoding.UTF8.GetString(data, start, head - start);
				Match n = Regex.Match(headers, "(?<!file)name=\"?([^\";\r\n]*)"), f = Regex.Match(headers, "filename=\"?([^\";\r\n]*)");
				var part = new Part { FileName = f.Success ? f.Groups[1].Value : null, Data = new byte[next - head - 4] };
				Array.Copy(data, head + 4, part.Data, 0, part.Data.Length);
				if (n.Success && !form.ContainsKey(n.Groups[1].Value)) form[n.Groups[1].Value] = part;
				pos = next;
			}
			return form;
		}

		static int IndexOf(byte[] a, byte[] b, int from) {
			for (int i = from; i <= a.Length - b.Length; i++) {
				int j = 0;
				while (j < b.Length && a[i + j] == b[j]) j++;
				if (j == b.Length) return i;
			}
			return -1;
		}
	}
}
