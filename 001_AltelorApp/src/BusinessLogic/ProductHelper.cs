/*
 * Keeps the local SQLite product tables in step with the app service and looks products up in
 * them. DownloadAsync fetches products in pages of 500. On a first sync it fills emptied tables
 * with plain inserts; on later syncs it upserts changed rows and deletes removed ones. Setting
 * rows hold the last completed update time and the page offset of an unfinished first sync, so an
 * interrupted first sync can resume. A static semaphore lets only one download run at a time. The
 * lookup methods match a search text or bar code against Product and AlternateProductID rows, and
 * GetProductsAsync uses the tuple overload of GetAlternateIdUnitQuantity to add an exact code
 * match to its query.
 */
using Acr.UserDialogs;
using Altelor.App.Common;
using Altelor.App.Views;
using Altelor.Core.DataTransferObjects.App;
using Altelor.Core.DataTransferObjects.App.RequestObjects;
using Altelor.Core.DataTransferObjects.App.ResponseObjects;
using Altelor.Core.Enumerations;
using Altelor.Core.Functions;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Altelor.App.BusinessLogic
{
    public static class ProductHelper
    {
        #region Fields

        /// <summary>
        /// Single-slot lock shared by every DownloadAsync call. A caller that cannot take it within
        /// SettingHelper.TimeoutMaxWait skips the download instead of queuing behind the running
        /// one.
        /// </summary>
        static readonly SemaphoreSlim DownloadSemaphore = new SemaphoreSlim(1, 1);

        #endregion

        #region Methods

        /// <summary>
        /// Does nothing when offline or when the lock times out. Errors are shown to the user and
        /// not rethrown, so callers cannot tell whether the sync succeeded. forceFresh ignores the
        /// refresh interval, and hideLoadingIndicatorWhenDone hides the indicator after each page.
        /// </summary>
        public static async Task DownloadAsync(bool forceFresh, bool loadingIndicator, bool hideLoadingIndicatorWhenDone = true)
        {
            if (DeviceHelper.IsConnected && await DownloadSemaphore.WaitAsync(SettingHelper.TimeoutMaxWait))
            {
                try
                {
                	// Taken before any page is requested and saved as ProductLastUpdated only at
                	// the end, so the next delta request starts from when this download began, not
                	// when it finished.
                	DateTime localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);

                    var dbConnection = DatabaseHelper.GetAsyncConnection();

                	var setting = await SettingHelper.GetOrCreateAsync(dbConnection, "ProductLastUpdated");
                	// A value of DateTime.MinValue means no full sync has ever completed, which
                	// selects the initial-sync path below.
                	var lastUpdated = await SettingHelper.GetLastUpdatedDateTime(dbConnection, setting, false);

                	bool isResumingInitialSync = false;
                	int offset = 0;
                	Core.DataTransferObjects.App.Setting offsetSettting = null;

                	if (lastUpdated == DateTime.MinValue)
                	{
                		// The offset setting is only read while no sync has completed. Otherwise
                		// offsetSettting stays null, so delta syncs never persist an offset.
                		offsetSettting = await SettingHelper.GetOrCreateAsync(dbConnection, "ProductOffsetProgress");
                		if (offsetSettting.IsNotNull())
                		{
                			offset = Convert.ToInt32(offsetSettting.Value);
                		}
                	}

                	// Rows from earlier pages already exist, so later pages must use the upsert
                	// branch rather than plain inserts.
                	if (lastUpdated == DateTime.MinValue && offset > 0)
                	{
                		// Resuming.
                		isResumingInitialSync = true;
                	}

                	// A fresh first sync empties all eight tables so the plain InsertAllAsync
                	// calls below cannot collide with stale rows.
                	if (lastUpdated == DateTime.MinValue && offset == 0)
                	{
                	    // nuke the old tables
                	    await dbConnection.DeleteAllAsync<Product>();
                		await dbConnection.DeleteAllAsync<ProductSite>();
                		await dbConnection.DeleteAllAsync<ProductPriceLevel>();
                		await dbConnection.DeleteAllAsync<ProductSupplier>();
                		await dbConnection.DeleteAllAsync<ProductAssociation>();
                        await dbConnection.DeleteAllAsync<AlternateProductID>();
                        await dbConnection.DeleteAllAsync<KitItem>();
                        await dbConnection.DeleteAllAsync<ProductPart>();
                	}

                	var productLastRefreshed = await SettingHelper.GetDateTimeAsync(dbConnection, "ProductLastRefreshed");

                	// The refresh interval throttles downloads unless forceFresh is set or none has
                	// completed yet. The refresh time is recorded before downloading, so a failed
                	// update still waits for the next interval.
                	if (forceFresh || lastUpdated == DateTime.MinValue || productLastRefreshed.AddMinutes(SettingHelper.DataRefreshInterval) <= DateTime.Now)
                	{
                		await SettingHelper.SetAsync(dbConnection, "ProductLastRefreshed", DateTime.Now.ToString());

                		if (loadingIndicator)
                		{
                			UserDialogs.Instance.HideLoading();
                			UserDialogs.Instance.ShowLoading("Downloading products...", AltelorApplication.DefaultMaskType);
                		}

                		// count holds 500 after a full page and 0 otherwise. The loop continues
                		// while a full page came back or a retry is pending.
                		int count = 0;
                		int retryCount = 0;
                		bool retrying;
                		do
                		{
                			retrying = false;
                			try
                			{
                				// Reset so that a failed attempt leaves the loop condition
                				// depending only on retrying, not on the previous page's count.
                				count = 0;

                				// The offset is stored before the request, so an interrupted first
                				// sync refetches this page next time. For example, after two full
                				// pages, 1000 is saved before the third request.
                				if (offsetSettting.IsNotNull())
                				{
                					offsetSettting.Value = offset.ToString();
                					await SettingHelper.SetAsync(offsetSettting);
                				}

                				UserDialogs.Instance.HideLoading();
                				// For example, at offset 500 the label reads "501 to 1000".
                				UserDialogs.Instance.ShowLoading($"Downloading products\r\n({offset + 1} to {offset + 500})...", AltelorApplication.DefaultMaskType);

                				var response = await AppServiceHelper.SendAsync<AppGetProducts, AppGetProductsResponse>(new AppGetProducts
                				{
                					RequestHeader = AppServiceHelper.GetRequestHeader(),
                					LastUpdated = lastUpdated,
                					Offset = offset,
                					Limit = 500
                				});

                				if (response?.Products != null)
                				{
                					// Plain inserts run only on a fresh first sync. Each child
                					// collection is flattened from its parents with SelectMany,
                					// and products marked IsDeleted are skipped along with their
                					// children. Each InsertAllAsync runs in its own transaction,
                					// not one shared by all eight.
                					if (lastUpdated == DateTime.MinValue && isResumingInitialSync == false)
                					{
                						await dbConnection.InsertAllAsync(response.Products.Where(l => l.IsDeleted == false), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.ProductSites != null && p.IsDeleted == false).SelectMany(p => p.ProductSites, (p, l) => l), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.ProductPriceLevels != null && p.IsDeleted == false).SelectMany(p => p.ProductPriceLevels, (p, l) => l), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.ProductSuppliers != null && p.IsDeleted == false).SelectMany(p => p.ProductSuppliers, (p, l) => l), runInTransaction: true);

                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.AlternateProductIDs != null && p.IsDeleted == false).SelectMany(p => p.AlternateProductIDs, (p, l) => l), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.ProductAssociations != null && p.IsDeleted == false).SelectMany(p => p.ProductAssociations, (p, l) => l), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.KitItems != null && p.IsDeleted == false).SelectMany(p => p.KitItems, (p, l) => l), runInTransaction: true);
                                        await dbConnection.InsertAllAsync(response.Products.Where(p => p.ProductParts != null && p.IsDeleted == false).SelectMany(p => p.ProductParts, (p, l) => l), runInTransaction: true);
                                    }
                					else
                					{
                                        // Upsert path, used for resumed first syncs and for delta
                                        // syncs, so rows already present are replaced rather than
                                        // duplicated.
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(l => l.IsDeleted == false));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.ProductSites != null && p.IsDeleted == false).SelectMany(p => p.ProductSites, (p, l) => l));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.ProductPriceLevels != null && p.IsDeleted == false).SelectMany(p => p.ProductPriceLevels, (p, l) => l));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.ProductSuppliers != null && p.IsDeleted == false).SelectMany(p => p.ProductSuppliers, (p, l) => l));

                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.AlternateProductIDs != null && p.IsDeleted == false).SelectMany(p => p.AlternateProductIDs, (p, l) => l));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.ProductAssociations != null && p.IsDeleted == false).SelectMany(p => p.ProductAssociations, (p, l) => l));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.KitItems != null && p.IsDeleted == false).SelectMany(p => p.KitItems, (p, l) => l));
                                        await DatabaseHelper.InsertOrReplaceAllAsync(dbConnection, response.Products.Where(p => p.ProductParts != null && p.IsDeleted == false).SelectMany(p => p.ProductParts, (p, l) => l));

                                        // Deleted entries flagged IsDeleted are removed by their
                                        // key. This happens only in this branch, so a fresh first
                                        // sync never reads the Deleted list.
                                        if (response.Deleted.IsNotNull())
                						{
                							foreach (var deleted in response.Deleted.Where(l => l.IsDeleted))
                							{
                								await dbConnection.DeleteAsync(deleted);
                							}
                						}
                					}

                					// A page of exactly 500 may be followed by more; a shorter
                					// page ends the loop. With 1234 products, pages at offsets 0,
                					// 500 and 1000 are fetched, and the third returns 234, which
                					// stops it. With exactly 1000 products, a third request
                					// returns 0 and stops it.
                					count = response.Products.Count == 500 ? 500 : 0;
                					offset += count;
                				}
                				else
                				{
                					// This exception has no inner exception, so the catch below
                					// rethrows it without retrying, and ProductLastUpdated is left
                					// unchanged.
                					throw new Exception("Empty product collection in response.");
                				}
                			}
                			catch (Exception e)
                			{
                				// Cancellations and wrapped web errors are retried with the same
                				// offset, so the same page is requested again. retryCount is never
                				// reset between pages, so the limit of three retries covers the
                				// whole download; the fourth failure is rethrown.
                				if (e is OperationCanceledException || (e.InnerException.IsNotNull() && ServiceHelper.IsWebException(e.InnerException)))
                				{
                					retryCount++;

                					if (retryCount > 3)
                					{
                						UserDialogs.Instance.HideLoading();
                						throw;
                					}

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
                				if (hideLoadingIndicatorWhenDone)
                				{
                					UserDialogs.Instance.HideLoading();
                				}
                			}
                		} while ((count != 0 || retrying) && retryCount <= 3);

                		// Reached only when the loop ends without an exception. Once
                		// ProductLastUpdated is set, later runs take the delta path and no longer
                		// read the offset setting.
                		if (setting.IsNotNull())
                		{
                			setting.Value = localTime.ToString();
                			await SettingHelper.SetAsync(setting);
                		}
                	}
                }
                catch (Exception e)
                {
                    // Every failure, including a rethrown retry failure, ends here and is shown to
                    // the user instead of reaching the caller.
                    UserDialogs.Instance.HideLoading();
                    AltelorMaster.ShowErrorMessage(e);
                }
                finally
                {
                    UserDialogs.Instance.HideLoading();
                    // Release is reached only from inside the lock, because the whole try block sits
                    // inside the successful WaitAsync.
                    DownloadSemaphore.Release();
                }	
            }
        }

        /// <summary>
        /// Asks the service, not the local database, for the product's sites. It then fills each
        /// site's Site and PrimaryLocation from local tables and sorts by SiteID, with sites whose
        /// Site was not found sorting first. Returns an empty list when there is no response.
        /// </summary>
        public static async Task<IEnumerable<ProductSite>> DownloadProductSitesByProductAsync(Product product)
        {
            var result = new List<ProductSite>();

            var response = await AppServiceHelper.SendAsync<AppGetProductSites, AppGetProductSitesResponse>(new AppGetProductSites { RequestHeader = AppServiceHelper.GetRequestHeader(), Product = product });

	        if (response.IsNotNull())
            {
                var productSites = response.ProductSites;

                var dbConnection = DatabaseHelper.GetAsyncConnection();

                foreach (var productSite in productSites)
                {
                    productSite.Site = await DatabaseHelper.GetObjectByKey<Site>(dbConnection, productSite.SiteOid);
                    productSite.PrimaryLocation = await DatabaseHelper.GetObjectByKey<Location>(dbConnection, productSite.PrimaryLocationOid);
                }

                result.AddRange(productSites.OrderBy(p => p.Site?.SiteID));
            }

            return result;
        }

        /// <summary>
        /// Archived products are always excluded. The search text matches a ProductID prefix, or
        /// every space-separated word within Name, or an exact product code or alternate ID.
        /// </summary>
        public static async Task<List<Product>> GetProductsAsync(string searchText, CategoryType? categoryType)
        {
            var dbConnection = DatabaseHelper.GetAsyncConnection();
            var query = "SELECT * FROM Product ";
            var args = new List<object>();

            // The archived status is written into the SQL as its integer value. Because this
            // condition is always added, the WHERE clause below is always emitted.
            var andConditions = new List<string>
            {
                $"Status <> {(int) Core.Portable.Enumerations.ProductStatus.Archived}"
            };

            if (categoryType != null)
            {
                var intCategoryType = (int) categoryType;
                andConditions.Add($"CategoryType = {intCategoryType}");
            }

            if (string.IsNullOrEmpty(searchText) == false)
            {
                // Quotes are stripped even though the values are passed as parameters, so a search
                // for O'Brien matches names containing OBrien.
                searchText = searchText.Replace("'", string.Empty);

                var searchQuery = "ProductID LIKE ?";
                args.Add($"{searchText}%");

                // Splits on single spaces. For example, "red  pen" with two spaces yields an empty
                // middle word, whose "%%" pattern matches any name.
                var searchWords = searchText.Split(' ');
                var filterQuery = string.Empty;

                foreach (var searchWord in searchWords)
                {
                    filterQuery += " Name LIKE ? AND ";
                    args.Add($"%{searchWord}%");
                }

                // The Core Trim extension removes the string "AND " from the ends, so only the
                // final "AND " goes.
                filterQuery = filterQuery.Trim("AND ");
                
                // The arguments are added in the order of the ? markers: the ProductID prefix, one
                // per word, then the Oid. For example, "blue cap" gives ProductID LIKE 'blue cap%'
                // OR (Name LIKE '%blue%' AND Name LIKE '%cap%').
                searchQuery = $"{searchQuery} OR ({filterQuery})";

                // An exact ProductID or alternate ID match on the quote-stripped text adds that
                // product by Oid, so scanning an alternate code also finds its product.
                var productWithUnitQuantity = await GetAlternateIdUnitQuantity(searchText);
                var product = productWithUnitQuantity.product;

                if (product.IsNotNull())
                {
                    searchQuery = $"{searchQuery} OR Oid = ?";
                    args.Add(product.Oid);
                }

                andConditions.Add($"({searchQuery})");
            }

            if (andConditions.Count > 0)
            {
                var conditions = string.Join(" AND ", andConditions);

                query += $" WHERE {conditions}";
            }

            query += " ORDER BY ProductID";

            var result = await dbConnection.QueryAsync<Product>(query, args.ToArray());
            return result;
        }

        /// <summary>
        /// An exact ProductID match returns quantity 1. Otherwise an AlternateProductID row with
        /// that ID supplies the product, loaded by its Product key, and a quantity from its unit
        /// code, which defaults to 1 when no unit matches. With no match at all, the result is
        /// (null, 0).
        /// </summary>
        public static async Task<(Product product, decimal unitQuantity)> GetAlternateIdUnitQuantity(string barCode)
        {
            (Product product, decimal unitQuantity) result = (null, 0);

            var dbConnection = DatabaseHelper.GetAsyncConnection();

            var product = await dbConnection.Table<Product>().Where(p => p.ProductID == barCode)?.FirstOrDefaultAsync();

            if (product.IsNull())
            {
                var alternateProductId = await dbConnection.Table<AlternateProductID>().Where(a => a.ID == barCode)?.FirstOrDefaultAsync();

                if (alternateProductId.IsNotNull())
                {
                    product = await dbConnection.FindAsync<Product>(alternateProductId.Product);
                    decimal unitQuantity = 1;

                    var unit = await ProductUnitHelper.GetProductUnitByCode(alternateProductId.ProductUnitCode);

                    if (unit.IsNotNull())
                    {
                        unitQuantity = unit.Quantity;
                    }

                    result = (product, unitQuantity);
                }
            }
            else
            {
                result = (product, 1);
            }

            return result;
        }

        /// <summary>
        /// Returns the first product whose ProductID equals the given text, or null when none does.
        /// </summary>
        public static Task<Product> GetProductByProductId(string productId)
        {
            return DatabaseHelper.GetAsyncConnection().Table<Product>().Where(p => p.ProductID == productId)?.FirstOrDefaultAsync();
        }

        /// <summary>
        /// Compares ignoring case in the current culture. When barCode is the product's own ID, the
        /// buy or sell default unit quantity is returned, or 1 if that unit is missing. When it is
        /// an alternate ID, that ID's unit quantity is returned, falling back to the sell unit
        /// quantity whatever buyUnit says. The default units are loaded onto the passed product as
        /// a side effect.
        /// </summary>
        public static async Task<decimal> GetAlternateIdUnitQuantity(Product product, string barCode, bool buyUnit)
        {
            if (product.IsNotNull())
            {
                var dbConnection = DatabaseHelper.GetAsyncConnection();

                if (string.Equals(product.ProductID, barCode, StringComparison.CurrentCultureIgnoreCase))
                {
                    product.DefaultSellUnit = await dbConnection.FindAsync<ProductUnit>(product.DefaultSellUnitOid);
                    product.DefaultBuyUnit = await dbConnection.FindAsync<ProductUnit>(product.DefaultBuyUnitOid);

                    if (buyUnit)
                    {
                        return product.DefaultBuyUnit?.Quantity ?? 1;
                    }
                    else
                    {
                        return product.DefaultSellUnit?.Quantity ?? 1;
                    }
                }

                var alternateIds = await AlternateProductIdHelper.GetAlternateProductIDs(product);
                var alternateProductId = alternateIds.Find(l => string.Equals(l.ID, barCode, StringComparison.CurrentCultureIgnoreCase));

                if (alternateProductId.IsNotNull())
                {
                    var unit = await ProductUnitHelper.GetProductUnitByCode(alternateProductId.ProductUnitCode);

                    if (unit.IsNotNull())
                    {
                        return unit.Quantity;
                    }
                    else
                    {
                        product.DefaultSellUnit = await dbConnection.FindAsync<ProductUnit>(product.DefaultSellUnitOid);
                        product.DefaultBuyUnit = await dbConnection.FindAsync<ProductUnit>(product.DefaultBuyUnitOid);

                        return product.DefaultSellUnit?.Quantity ?? 1;
                    }
                }
            }

            // 0 signals a null product or a bar code matching neither the ProductID nor any
            // alternate ID.
            return default;
        }

        #endregion
    }
}
