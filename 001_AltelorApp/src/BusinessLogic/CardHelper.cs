/*
 * Keeps a local SQLite copy of cards in step with the server and reads cards back with their card
 * types attached. DownloadAsync reads a stored watermark setting. When none exists it empties the
 * table first. It then requests changes since that point, applies inserts and deletes, and
 * advances the watermark. A static flag stops downloads from overlapping, and dropped-connection
 * failures are retried. The query methods read only the local tables, then fill each card's
 * CardType from the CardType table, so they return whatever the last download stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.ViewModel;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using SQLite;
using Xamarin.Essentials;

namespace Altelor.App.BusinessLogic
{
    public static class CardHelper
    {
        /// <summary>
        /// Guard flag for DownloadAsync: 0 when idle, 1 while a download, including all of its
        /// retries, is running.
        /// </summary>
        private static int syncObject;
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            // CompareExchange sets the flag to 1 only if it was 0, so a call made while a download
            // runs returns at once without waiting or downloading; when offline the flag is not
            // touched at all.
            if (DeviceHelper.IsConnected && Interlocked.CompareExchange(ref syncObject, 1, 0) == 0)
            {
                // Counts failed attempts. Each retryable failure adds one and loops again; the
                // fourth makes it 4, above the limit of 3, and is rethrown, so at most four
                // attempts run.
                var retryCount = 0;
                while (true)
                {
                    var retrying = false;
                    try
                    {
                        // Captured before the request and saved as the new watermark afterwards,
                        // so the next delta starts from when this pass began rather than when it
                        // finished.
                        var localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                        var dbConnection = DatabaseHelper.GetAsyncConnection();
                        var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "CustomerLastUpdated");
                        // DateTime.MinValue means no watermark is stored; it triggers the wipe
                        // below, forces a request, and is sent as is in LastUpdated.
                        var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                        if (lastUpdated == DateTime.MinValue)
                        {
                            // With no watermark the local table is emptied, so after this pass it
                            // holds only what the reply contains.
                            await dbConnection.DeleteAllAsync<Card>();
                        }

                        var lastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "CardLastRefreshed");
                        // Runs when forced, on a retry, with no watermark, or when
                        // DataRefreshInterval minutes have passed since the last refresh. For example, a refresh at 10:00 with a 30-minute
                        // interval is next due at 10:30.
                        if (forceFresh || retryCount > 0 || lastUpdated == DateTime.MinValue || !(lastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) > DateTime.Now))
                        {
                            // Stamped before the request, so a failed download still counts as a
                            // refresh and holds off unforced calls; retries bypass this through
                            // retryCount.
                            await SettingHelper.SetAsync(dbConnection, "CardLastRefreshed", DateTime.Now.ToString());

                            if (loadingIndicator)
                            {
                                UserDialogs.Instance.HideLoading();
                                UserDialogs.Instance.ShowLoading("Downloading cards...", AltelorApplication.DefaultMaskType);
                            }

                            var getCards = new AppGetCards
                            {
                                RequestHeader = AppServiceHelper.GetRequestHeader(),
                                LastUpdated = lastUpdated
                            };

                            var response = await AppServiceHelper.SendAsync<AppGetCards, AppGetCardsResponse>(getCards);
                            if (response?.Cards != null)
                            {
                                // After a full wipe the table is empty, so writing only live
                                // cards is enough and deleted ones need no handling. Written with
                                // their server Oid (a plain insert would renumber the
                                // AutoIncrement key), which later replaces and deletes match.
                                if (lastUpdated == DateTime.MinValue)
                                {
                                    await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Cards.Where(l => !l.IsDeleted));
                                }
                                else
                                {
                                    await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Cards.Where(l => !l.IsDeleted));

                                    // A deletion is applied only when a local row is found for the
                                    // card; deletions for cards never stored locally are skipped.
                                    foreach (var o in response.Cards.Where(l => l.IsDeleted))
                                    {
                                        var card = await DatabaseHelper.GetObject<Card>(dbConnection, o);
                                        if (card != null)
                                        {
                                            await dbConnection.DeleteAsync(card);
                                        }
                                    }
                                }
                            }

                            // The watermark moves only when the reply held a card list, so a null
                            // reply leaves it unchanged and the next pass asks again from the same
                            // point.
                            if (setting != null && response?.Cards != null)
                            {
                                setting.Value = localTime.ToString();
                                await SettingHelper.SetAsync(setting);
                            }
                        }
                    }

                    catch (Exception e)
                    {
                        // Only OperationCanceledException and failures whose inner exception text
                        // mentions SocketException are retried; any other error hides the loader
                        // and is rethrown at once.
                        if (e is OperationCanceledException || e.InnerException?.ToString().Contains("SocketException") == true)
                        {
                            retryCount += 1;

                            if (retryCount > 3)
                            {
                                UserDialogs.Instance.HideLoading();
                                throw;
                            }

                            // Marks the pass for retry, so the finally block keeps the guard flag
                            // set and the loading indicator up, and the loop runs again.
                            retrying = true;
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            throw;
                        }
                    }
                    finally
                    {
                        if (!retrying)
                        {
                            if (hideLoadingIndicatorWhenDone)
                            {
                                UserDialogs.Instance.HideLoading();
                            }
                            // Cleared on every path that ends the download, including rethrows, so
                            // a failed download never blocks later calls.
                            syncObject = 0;
                            // Forces the loop below to exit after this pass unless a retry is
                            // pending.
                            retryCount = int.MaxValue;
                        }
                    }

                    // After a clean pass retryCount is int.MaxValue and the loop exits; after a
                    // retryable failure it is 1 to 3 and the next attempt starts at once, with the
                    // refresh forced.
                    if (retryCount > 3) break;
                }
            }
        }

        /// <summary>
        /// Collects WHERE clauses in list and their ? arguments in args, in the same order as the
        /// placeholders. It joins the clauses with AND and sorts by CardID, then attaches card
        /// types to the results.
        /// </summary>
        public static async Task<List<Card>> GetAllCustomersAsync(CardViewModel.CardFilterOption? filter, CardType cardType, string searchString, int @operator)
        {
            var cards = new List<Card>();

            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var sql = "SELECT * FROM Card";

            var list = new List<string>();
            var args = new List<object>();

            // Matches cards whose CardID starts with the whole search text, or whose Name contains
            // every space-separated word at its start or after a space. For "acme ltd" the args
            // are "acme ltd%", "acme%", "% acme%", "ltd%", "% ltd%". A double space yields an
            // empty word whose pattern "%" matches any non-null Name.
            if (!string.IsNullOrEmpty(searchString))
            {
                var searchSql = "(CardID Like ?)";
                args.Add($"{searchString}%");

                var words = searchString.Split(' ');
                var split = words.Select(w => "(Name LIKE ? OR Name LIKE ?)");
                var splitSql = string.Join(" AND ", split);
                foreach (var w in words)
                {
                    args.Add($"{w}%");
                    args.Add($"% {w}%");
                }

                list.Add($"({searchSql} OR ({splitSql}))");
            }

            // Each listed option adds one clause; any other value adds none, so no status filter
            // applies.
            if (filter.HasValue)
            {
                switch (filter)
                {
                    case CardViewModel.CardFilterOption.AllActiveCustomers:
                        list.Add("(Status =0 AND IsCustomer)");
                        break;
                    case CardViewModel.CardFilterOption.AllCustomersProspects:
                        list.Add("(IsCustomer OR IsProspect)");
                        break;
                    case CardViewModel.CardFilterOption.AllProspects:
                        list.Add("(IsProspect)");
                        break;
                    case CardViewModel.CardFilterOption.MyCustomers:
                        list.Add($"IsCustomer AND PrimarySalesPerson ={@operator}");
                        break;
                    case CardViewModel.CardFilterOption.MyProspects:
                        list.Add($"IsProspect AND PrimarySalesPerson ={@operator}");
                        break;
                }
            }

            // Restricts results to one card type by its Oid; null leaves all types in.
            if (cardType != null)
            {
                list.Add($"CardType ={cardType.Oid}");
            }

            if (list.Count > 0)
            {
                sql = $"{sql} WHERE {string.Join(" AND ", list)}";
            }

            sql = $"{sql} ORDER BY CardID";

            cards = await dbConnection.QueryAsync<Card>(sql, args.ToArray());

            // Keys of -1 are left out; the rest are fetched in one call and matched per card with
            // Find, so any card whose key is not among the fetched types keeps CardType null.
            var results = cards.Where(c => c.CardTypeOid != -1).Select(c => c.CardTypeOid);
            var results2 = (await DatabaseHelper.GetObjectsByKey<CardType>(dbConnection, results)).ToList();


            foreach (var card in cards)
            {
                card.CardType = results2.Find(t => t.Oid == card.CardTypeOid);
            }

            return cards;
        }

        /// <summary>
        /// Looks up by ServerOid, not the local Oid. A value of -1 returns null without a query;
        /// otherwise the first match is returned with its CardType loaded.
        /// </summary>
        public static async Task<Card> GetCardByServerOidAsync(int serverOid)
        {
            Card card = null;
            if (serverOid != -1)
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();
                card = await dbConnection.Table<Card>()
                    .Where(c => c.ServerOid == serverOid)
                    .FirstOrDefaultAsync();

                if (card != null)
                {
                    card.CardType =
                        await DatabaseHelper.GetObjectByKey<CardType>(dbConnection, card.CardTypeOid);
                }
            }

            return card;
        }

        /// <summary>
        /// Fills card.CardType in place from CardTypeOid; a null card is left alone.
        /// </summary>
        public static async Task LoadAsync(Card card)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            if (card != null)
            {
                card.CardType = await DatabaseHelper.GetObjectByKey<CardType>(dbConnection, card.CardTypeOid);
            }
        }
    }
}
