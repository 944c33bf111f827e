// Stand-in, added to the Hub stand-in for 016 (Solbetia.DX.Net.Integ), for two more Hub services:
// - the BOM analyser (HubDAL.config GetSupportedAnalyzerModules = <hub>/bomanalyzer/api/modules, ExecuteBOMAnalyzer =
//   <hub>/bomanalyzer/api/analyze): it looks each BOM line's part up in what it knows of the parts below and answers,
//   per module asked for, a summary (lines analysed, lines with findings) and the findings of each part;
// - the report currency and exchange rates of a BCX report (getreportcurrencyid, getreportexchangeratesdata,
//   savereportcurrencyandexchangerates) of a project uploaded to the Hub: the rates from each other currency to
//   the report currency, worked out from the units per US dollar below, or as the user saved them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace HubServer
{
    public partial class HubServer
    {
        /// <summary>What the analyser knows of a part, per module: each key's values, one per entry, each ended by ';'.</summary>
        private static readonly Dictionary<string, Dictionary<string, string[][]>> PartFacts = new Dictionary<string, Dictionary<string, string[][]>>(StringComparer.OrdinalIgnoreCase)
        {
            ["ISR4331/K9"] = new Dictionary<string, string[][]>
            {
                ["EOX"] = new[] { new[] { "End of Sale Date", "2024-11-30;" }, new[] { "Last Date of Support", "2029-11-30;" } },
                ["Alternates"] = new[] { new[] { "Alternate SKU", "C8200-1N-4T;C8300-1N1S-4T2X;" }, new[] { "Reason", "Same ports;More throughput;" } },
            },
            ["C9300-24T"] = new Dictionary<string, string[][]>
            {
                ["DNA"] = new[] { new[] { "DNA License", "C9300-DNA-E-24-3Y;" } },
            },
        };

        private static readonly string[] AnalyzerModules = { "EOX", "Alternates", "DNA" };

        /// <summary>The report currencies (id, name, short name) and their units per US dollar.</summary>
        private static readonly (int Id, string Name, string ShortName, double PerUsd)[] ReportCurrencies =
        {
            (1, "US Dollar", "USD", 1.0), (2, "Euro", "EUR", 0.92), (3, "Pound Sterling", "GBP", 0.79),
        };

        private readonly Dictionary<string, JObject> _reportSettings = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);

        private bool HandleAnalyzerOrReport(HttpListenerContext ctx, string path, string id, byte[] body)
        {
            JObject request = body.Length > 0 ? JObject.Parse(Encoding.UTF8.GetString(body)) : new JObject();
            switch (path)
            {
                case "/bomanalyzer/api/modules":
                    Reply(ctx, 200, "application/json", new JArray(AnalyzerModules.Select(m => new JObject { ["Name"] = m })).ToString());
                    return true;
                case "/bomanalyzer/api/analyze":
                    Reply(ctx, 200, "application/json", Analyze(request).ToString());
                    return true;
                case "/hub/api/projects/getreportcurrencyid":
                case "/hub/api/projects/getreportexchangeratesdata":
                case "/hub/api/projects/savereportcurrencyandexchangerates":
                    id = id ?? (string)request["projectId"];
                    lock (Projects)
                    {
                        if (id == null || !Projects.ContainsKey(id))
                        {
                            Reply(ctx, 404, "text/plain", "no such project");
                            return true;
                        }
                    }
                    JObject saved;
                    lock (_reportSettings) _reportSettings.TryGetValue(id, out saved);
                    if (path.EndsWith("id"))
                        Reply(ctx, 200, "application/json", ((int?)saved?["reportCurrencyId"] ?? int.Parse(ctx.Request.QueryString["defaultReportCurrencyId"] ?? "1")).ToString());
                    else if (path.EndsWith("data"))
                        Reply(ctx, 200, "application/json", ExchangeRatesData(request, saved).ToString());
                    else
                    {
                        lock (_reportSettings) _reportSettings[id] = request;
                        Reply(ctx, 200, "application/json", "true");
                    }
                    return true;
                default:
                    return false;
            }
        }

        private static JObject Analyze(JObject input)
        {
            var items = (input["Parameters"]?["BOMItems"] as JArray ?? new JArray()).OfType<JObject>().ToList();
            var summaries = new JArray();
            var succeeded = new JArray();
            var detailed = new JObject();
            foreach (string module in (input["Modules"] as JArray ?? new JArray()).Select(m => (string)m).Where(m => AnalyzerModules.Contains(m)))
            {
                int found = 0;
                foreach (JObject item in items)
                {
                    string sku = (string)item["CatalogNumber"] ?? "";
                    if (!PartFacts.TryGetValue(sku, out var modules) || !modules.TryGetValue(module, out var facts))
                        continue;
                    found++;
                    var bySku = detailed[sku] as JObject ?? (JObject)(detailed[sku] = new JObject());
                    bySku[module] = new JArray(new JObject
                    {
                        ["SKU"] = sku,
                        ["BOMItemId"] = (int?)item["BomItemId"] ?? 0,
                        ["DescriptionPart"] = new JObject { ["Title"] = module, ["KeyValues"] = KeyValues(facts.Select(f => Tuple.Create(f[0], f[1]))) },
                    });
                }
                summaries.Add(new JObject
                {
                    ["ModuleName"] = module,
                    ["Success"] = true,
                    ["Item"] = new JObject { ["KeyValues"] = KeyValues(new[] { Tuple.Create("Items analysed", items.Count.ToString()), Tuple.Create("Items found", found.ToString()) }) },
                });
                succeeded.Add(new JObject { ["ModuleName"] = module, ["Sucess"] = true });
            }
            return new JObject
            {
                ["JobId"] = Guid.NewGuid(),
                ["CCO_ID"] = input["CCO_ID"],
                ["Success"] = true,
                ["SummaryResult"] = summaries,
                ["ModulesSucess"] = succeeded,
                ["DetailedResult"] = detailed,
            };
        }

        private static JArray KeyValues(IEnumerable<Tuple<string, string>> pairs)
        {
            return new JArray(pairs.Select(p => new JObject { ["Key"] = p.Item1, ["Value"] = p.Item2 }));
        }

        /// <summary>
        /// The currencies and the rates from every other currency to the report currency: as saved for the project
        /// when saved for this report currency, else the current rates the caller holds for the same pair, else
        /// worked out from the units per dollar.
        /// </summary>
        private static JObject ExchangeRatesData(JObject request, JObject saved)
        {
            int to = (int?)request["reportCurrencyId"] ?? 1;
            var known = new List<JToken>();
            if (saved != null && (int?)saved["reportCurrencyId"] == to)
                known.AddRange(saved["exchangeRates"] as JArray ?? new JArray());
            known.AddRange(request["currentExchangeRates"] as JArray ?? new JArray());
            double toPerUsd = ReportCurrencies.Single(c => c.Id == to).PerUsd;
            var rates = new JArray();
            foreach (var from in ReportCurrencies.Where(c => c.Id != to))
            {
                JToken kept = known.FirstOrDefault(r => (int?)r["FromCurrencyId"] == from.Id && (int?)r["ToCurrencyId"] == to);
                rates.Add(new JObject
                {
                    ["FromCurrencyId"] = from.Id,
                    ["ToCurrencyId"] = to,
                    ["ExchangeRate"] = kept != null ? (double)kept["ExchangeRate"] : Math.Round(toPerUsd / from.PerUsd, 4),
                    ["Mode"] = int.TryParse((string)request["exchangeRateMode"], out int mode) ? mode : 0,
                    ["ForwardType"] = int.TryParse((string)request["forwardRateType"], out int forward) ? (int?)forward : null,
                });
            }
            return new JObject
            {
                ["ReportCurrencyId"] = to,
                ["Currencies"] = new JArray(ReportCurrencies.Select(c => new JObject { ["ID"] = c.Id, ["Name"] = c.Name, ["ShortName"] = c.ShortName })),
                ["ExchangeRates"] = rates,
            };
        }
    }
}
