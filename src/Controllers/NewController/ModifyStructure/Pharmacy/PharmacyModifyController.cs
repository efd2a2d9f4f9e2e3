/*
 * Exposes HTTP GET endpoints that each run a fixed, hard-coded sequence of parameterless calls on
 * helper objects and report only whether the whole sequence finished. Pharmacy() runs the full
 * list. GoodSales, PurchaseReport and PurchaseReturnReport each run a subset of it, and every one
 * of their blocks matches a block of Pharmacy() call for call, though the block order can differ.
 * In every block a new helper is created, DropProc is called on it first, and its other methods
 * follow in written order. The first exception stops the sequence and becomes a 500 reply carrying
 * its message; a full run returns 200 with no body.
 */
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.AccountCodeSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.CardList;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.GroupCodeSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.OpeningBalanceEntry;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.PurchaseTermSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Salesman;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Sector;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.SubGroupCodeSetupModify;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CashReceipt;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CashReceiptEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CreditNoteEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DebitNoteEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DraftReceiptEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.StockAdjustmentSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.DebtorSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.GeneralLedger;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockBalance;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.GoodSalesBilling;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.Pharmacy
{
    /// <summary>
    /// Has no fields and no constructor, so nothing passes between requests or between endpoints
    /// through the controller. Each endpoint depends only on the helpers it builds inside its own
    /// try block. The Route attributes declare the URLs: two endpoints sit under
    /// api/ModifyStructure/Pharmacy, and two sit directly under api/ModifyStructure.
    /// </summary>
    public class PharmacyModifyController : ApiController
    {
        #region Modify All Proc
        /// <summary>
        /// Runs every block in source order on the request thread and returns only after the last
        /// call completes, because none of the calls is asynchronous or handed off. The calls take
        /// no arguments, and any values they return are discarded, so the response never carries
        /// data from them. Because this is a GET with no parameters, each request to the route
        /// repeats the entire sequence from the top.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Pharmacy/All")]
        public IHttpActionResult Pharmacy()
        {
            // A single try block covers every block below. For example, if the fifth block throws
            // in its second call, the first four blocks and that block's DropProc have already run
            // and nothing after the throw runs. This controller does nothing to undo the calls
            // that completed, and the client gets only the exception message.
            try
            {
                // Each helper lives in a local used only by its own block, and no instance is
                // passed to another block. To add a helper, construct it, call DropProc, then call
                // its methods, matching the shape of every other block here.
                PartyAgeingModify add = new PartyAgeingModify();
                add.DropProc();
                add.PartyAgeingGet();

                // Both StockBalanceModify here and StockBalanceCurrentSPriceModify below call a
                // method named CompanyGet. They are different types, so these are separate methods
                // that happen to share a name, not one call made twice.
                StockBalanceModify stb = new StockBalanceModify();
                stb.DropProc();
                stb.CompanyGet();
                stb.StockBalanceGet();

                // Within a block, calls run strictly in the written order on one instance.
                // Reordering them changes which calls have already run when a later one throws.
                FreeGoodAnalysisModify fga = new FreeGoodAnalysisModify();
                fga.DropProc();
                fga.FreeGoodAnalysisGet();

                NoStockListModify nsl = new NoStockListModify();
                nsl.DropProc();
                nsl.NoStockListGet();

                // This SalesReturnRegisterModify block is separate from the SalesReturnModify and
                // SalesReturnBookModify blocks further down. All three run on every request to
                // this route.
                SalesReturnRegisterModify srr = new SalesReturnRegisterModify();
                srr.DropProc();
                srr.SalesReturnRegisterGet();

                // After DropProc, MdCodeGet is called before the generically named Get. A throw in
                // MdCodeGet therefore means Get never runs in this request.
                PartywiseStockRegisterModify pwr = new PartywiseStockRegisterModify();
                pwr.DropProc();
                pwr.MdCodeGet();
                pwr.Get();

                // Runs four calls after DropProc. The two SPrice calls come last, after StoreGet
                // and CompanyGet.
                StockBalanceCurrentSPriceModify scs = new StockBalanceCurrentSPriceModify();
                scs.DropProc();
                scs.StoreGet();
                scs.CompanyGet();
                scs.SPriceGet();
                scs.SPriceGetSum();

                // AcCodeModify is a separate type from AccountCodeSetupModify near the end of the
                // method. Both blocks run in this one request, each on its own instance.
                AcCodeModify acm = new AcCodeModify();
                acm.DropProc();
                acm.AccountCodeSelectByFirm();
                acm.AccountCodePagination();
                acm.SelectBankByAcCode();
                acm.AcCodeBankSelect();

                // CmpList does not follow the Modify naming of the other helpers, but it is driven
                // the same way: construct, DropProc, then its remaining calls in order.
                CmpList cmp = new CmpList();
                cmp.DropProc();
                cmp.CompanyInsert();
                cmp.CompanyUpdate();
                cmp.CompanyReport();
                cmp.CompanyDelete();

                // OpenStockListModify and OpenStockEntryModify are adjacent but independent
                // instances. The second is constructed only after every call on the first has
                // returned.
                OpenStockListModify osl = new OpenStockListModify();
                osl.DropProc();
                osl.OpenStockListGet();

                OpenStockEntryModify ose = new OpenStockEntryModify();
                ose.DropProc();
                ose.GetProduct();
                ose.OpenStockEntryInsert();

                // StockDetailModify runs one call after DropProc, like most of the single-report
                // blocks in this method.
                StockDetailModify std = new StockDetailModify();
                std.DropProc();
                std.StockDetailGet();

                // This is the first of four StockMIS helpers that run back to back. The Company,
                // Product and Party helpers call CreateTable right after DropProc; the Sector
                // helper has no CreateTable call and goes straight to its select methods.
                StockMISModifyCompany sms = new StockMISModifyCompany();
                sms.DropProc();
                sms.CreateTable();
                sms.CompanyByFirm();
                sms.DeleteCompanySetup();
                sms.StockMISCompanySelect();
                sms.StockMISCompanySumSelect();

                // StockMISModifyProduct follows the Company block's pattern of DropProc, then
                // CreateTable, then its select and sum calls.
                StockMISModifyProduct smp = new StockMISModifyProduct();
                smp.DropProc();
                smp.CreateTable();
                smp.StockMISProductSelect();
                smp.StockMISProductSumSelect();

                // StockMISModifySector is the only StockMIS helper here without a CreateTable
                // step.
                StockMISModifySector sme = new StockMISModifySector();
                sme.DropProc();
                sme.SectorSelect();
                sme.StockMISSectorSelect();
                sme.StockMISSectorSumSelect();

                // StockMISModifyParty selects credit parties before cash parties, and both selects
                // run before the combined StockMIS party calls.
                StockMISModifyParty smy = new StockMISModifyParty();
                smy.DropProc();
                smy.CreateTable();
                smy.CreditPartySelect();
                smy.CashPartySelect();
                smy.StockMISPartySelect();
                smy.StockMISPartySum();

                // psm here and psm1 (ProductwiseSummaryModify) later are distinct locals. All
                // locals in this method share one scope, and C# rejects a repeated name in the
                // same scope. A numeric suffix is the pattern used here to keep them apart, so a
                // new block needs an unused name.
                ProductSetupModify psm = new ProductSetupModify();
                psm.DropProc();
                psm.ProductReport();
                psm.DrugInsert();
                psm.DrugUpdate();
                psm.DrugDelete();

                // The calls here run in this order: report and select, then insert and update,
                // then the two delete calls last.
                DrugCategorySetupModify dcs = new DrugCategorySetupModify();
                dcs.DropProc();
                dcs.DrugCategoryReport();
                dcs.NewDruggroupSelect();
                dcs.NewDruggroupInsert();
                dcs.NewDruggroupUpdate();
                dcs.DrugCategorySetupReport();
                dcs.DrugCategorySetupDelete();
                dcs.NewDrugGroupDelete();

                // This is the longest block in the method. A throw from any of its calls skips its
                // remaining calls and every block after it, including all the sales blocks. Its
                // GetOldBatch is a different method from the one of the same name on
                // SalesBillingModify.
                PurchaseEntryModify pem = new PurchaseEntryModify();
                pem.DropProc();
                pem.CreatetPurchdet();
                pem.AlterLedger();
                pem.AlterOpbal();
                pem.Altertemp_GeneralLedger();
                pem.Altertemp_GeneralReportLedger();
                pem.GetOldBatch();
                pem.tPurchDetInsert();
                pem.tPurchDetUpdate();
                pem.GetPurchdet();
                pem.DeleteAllFromtPurchdet();
                pem.DeletetPurchdetBySn();              
                pem.EdittPurchdetBySn();
                pem.LedgerPost();
                pem.PurchaseAll();
                pem.GeneralLedgerReport();
                pem.SelectPartyByAcCode();
                pem.AccodeSelectbytds();
                pem.PurchaseEntryReport();

                // SalesStatusModify runs before SalesBillingModify. Both are constructed fresh
                // here and share nothing through this controller.
                SalesStatusModify sts = new SalesStatusModify();
                sts.DropProc();
                sts.AlterSales();
                sts.UpdateSalesStatus();
                sts.SalesDetails();
                sts.SalrecDetails();

                // Identical, call for call and in the same order, to the body of GoodSales(). A
                // change to the sequence here has to be repeated there, or the two routes will run
                // different steps.
                SalesBillingModify sem = new SalesBillingModify();
                sem.DropProc();
                sem.CreatetempSalrec();
                sem.GetOldBatch();
                sem.TempSalrecInsert();
                sem.TempSalrecFetchInsert();
                sem.TempSalrecSelect();
                sem.TempSalrecSum();
                sem.TempSalrecEditbySn();
                sem.TempSalrecFetchEditbySn();
                sem.TempsalrecDeletebysn();
                sem.TempsalrecDeletebyMdcode();
                sem.TempDeleteByUserid();
                sem.SalesInsertAll();
                sem.GoodSalesReport();

                // PurchaseReturnModify is separate from PurchaseReturnSlipModify and
                // PurchaseReturnBookModify below. Each has its own block and its own DropProc
                // call.
                PurchaseReturnModify ret = new PurchaseReturnModify();
                ret.DropProc();
                ret.PurchaseReturnAll();
                ret.SupplierTotal();
                ret.PurchaseReturnReport();

                // The calls here run in this order: CreateTable, then the Tsalretu insert, update,
                // get and delete calls, then SalesReturnInsertAll, then the report.
                SalesReturnModify sre = new SalesReturnModify();
                sre.DropProc();
                sre.CreateTable();
                sre.TsalretuDetInsert();
                sre.TsalretuDetUpdate();
                sre.TsalretuDetGet();
                sre.DeleteAllFromtsalretuDet();
                sre.TsalretuDetDeleteBySn();
                sre.SalesReturnInsertAll();
                sre.SalesReturnReport();

                // The Short and Xcess adjustment helpers run as two independent blocks. Only the
                // Xcess one has the tAdjrec create, insert, get and delete calls.
                StockAdjustmentShortModify erx = new StockAdjustmentShortModify();
                erx.DropProc();
                erx.StockAdjustmentShortInsert();
                erx.StockAdjustmentShortReport();

                StockAdjustmentXcessModify sax = new StockAdjustmentXcessModify();
                sax.DropProc();
                sax.CreatetAdjrec();
                sax.StbalSelectByMdcode();
                sax.tAdjrecinsert();
                sax.tAdjrecGet();
                sax.tAdjrecDeleteBySn();
                sax.DeleteAllFromtAdjrec();
                sax.StockAdjustmentXcessInsert();

               // This line's indentation differs from its neighbours, but it sits in the same try
               // block and scope as the others, so it runs in sequence like every other block.
               PrintMrnModify pmm = new PrintMrnModify();
                pmm.DropProc();
                pmm.PrintMRN();

                PurchaseReturnSlipModify prs = new PurchaseReturnSlipModify();
                prs.DropProc();
                prs.PurchaseReturnSlip();

                StockAdjustmentSlipModify sas = new StockAdjustmentSlipModify();
                sas.DropProc();
                sas.StockAdjustmentSlip();

                // ProductRackGroupModify and DrugRackMappingModify both have a method named
                // DrugRackSelect. They are different types, so each block calls its own version.
                ProductRackGroupModify prg = new ProductRackGroupModify();
                prg.DropProc();
                prg.DrugRackSelect();
                prg.DrugRackGroupUpdate();
                prg.DrugRackGroupSelect();
                prg.DrugRackUpdate();

                // GenericModify calls GenericUpdate before GenericInsert, the reverse of the
                // insert-then-update order several other blocks use. The calls run exactly in the
                // order written.
                GenericModify gem = new GenericModify();
                gem.DropProc();
                gem.DrugdosesSelect();
                gem.GenericGetdata();
                gem.GenericUpdate();
                gem.GenericInsert();

                // pdm holds ProductDivisionModify. pdm1, further down, holds
                // PharmacyOrganizationDepartmentSummaryModify, a different type.
                ProductDivisionModify pdm = new ProductDivisionModify();
                pdm.DropProc();
                pdm.ProductDivisionSelect();
                pdm.ProductDivisionUpdate();
                pdm.ProductDivisionInsert();

                TransporterModify trm = new TransporterModify();
                trm.DropProc();
                trm.TransporterSelect();
                trm.TransporterDelete();

                // DosesSetupModify has two insert-or-update calls, and both run after
                // DrugDosesDetail.
                DosesSetupModify dos = new DosesSetupModify();
                dos.DropProc();
                dos.DrugDosesDetail();
                dos.DrugDosesInsertUpdate();
                dos.DrugDosesDetailInsertUpdate();

                // cpd is CompanywisePartyDiscountModify, while cpd1 below is
                // CompanywisePurchaseSummaryFromPurcdetModify. The suffix separates the names and
                // does not link the types.
                CompanywisePartyDiscountModify cpd = new CompanywisePartyDiscountModify();
                cpd.DropProc();
                cpd.PartyDiscountInsert();
                cpd.PartyDiscountUpdate();
                cpd.PartyDiscountSelect();
                cpd.PartyDiscountDelete();

                // cpm is CashPartyModify. cpm1, three blocks below, is
                // CompanywisePurchaseSummaryModify.
                CashPartyModify cpm = new CashPartyModify();
                cpm.DropProc();
                cpm.AcCodeSelectSearch();
                cpm.CashPartyEntry();
                cpm.CashPartyEdit();

                DrugRackMappingModify drm = new DrugRackMappingModify();
                drm.DropProc();
                drm.DrugRackSelect();
                drm.DrugRackInsert();
                drm.DeleteDrugRack();

                // SalesTemplateModify runs all the template-name calls before the template-item
                // calls.
                SalesTemplateModify stm = new SalesTemplateModify();
                stm.DropProc();
                stm.SalesTemplateNameInsert();
                stm.SalesTemplateNameUpdate();
                stm.SalesTemplateNameSelect();
                stm.SalesTemplateNameDelete();
                stm.SalesTemplateItemInsert();
                stm.SalesTemplateItemList();
                stm.SalesTemplateItemDelete();

                // ICDCodeSetupModify runs all the group calls, ending with IcdCodeGroupSelect. It
                // then runs IcdcodeSelect and the code-level calls, and finishes with
                // IcdCodeSelectByGroup.
                ICDCodeSetupModify icd = new ICDCodeSetupModify();
                icd.DropProc();
                icd.IcdCodeGroupInsert();
                icd.IcdCodeGroupUpdate();
                icd.IcdCodeGroupDelete();
                icd.IcdCodeGroupSelect();
                icd.IcdcodeSelect();
                icd.IcdCodeInsert();
                icd.IcdCodeUpdate();
                icd.IcdCodeDelete();
                icd.IcdCodeSelectByGroup();

                // pom is PlaceOrderModify, and pom1 later is
                // PharmacyOrganizationMemberStatementModify. tTenderCreate is the second call,
                // right after DropProc.
                PlaceOrderModify pom = new PlaceOrderModify();
                pom.DropProc();
                pom.tTenderCreate();
                pom.PlaceOrderInsert();
                pom.PlaceOrderSelect();
                pom.PlaceOrderDelete();
                pom.PlaceOrderUpdate();
                pom.PlaceOrderDeleteEach();

                // FillTenderModify follows PlaceOrderModify but is its own instance. A failure in
                // the PlaceOrder block means this block never starts.
                FillTenderModify ftm = new FillTenderModify();
                ftm.DropProc();
                ftm.FillTenderInsert();
                ftm.FillTenderSelect();
                ftm.FillTenderGetBalance();
                ftm.FillTenderUpdateEach();

                // Matches the PurchaseBookModify block in PurchaseReport() call for call. Here it
                // runs before the companywise purchase summary blocks; in PurchaseReport() it runs
                // fourth.
                PurchaseBookModify pbm = new PurchaseBookModify();
                pbm.DropProc();
                pbm.CreateTable();
                pbm.PurchaseBookInsert();
                pbm.PurchaseBookSelect();
                pbm.PurchaseBookTotalSelect();
                pbm.DeleteByUseridFromtPurchBook();
                pbm.PurchStockHighLowPrice();
                pbm.PurchaseDetailExportSelect();
                pbm.ProductwisePurchaseExport();
                pbm.PurchaseReport();

                // Starts the run of purchase blocks that PurchaseReport() also executes; that
                // endpoint runs this block first.
                CompanywisePurchaseSummaryModify cpm1 = new CompanywisePurchaseSummaryModify();
                cpm1.DropProc();
                cpm1.CompanywisePurchaseSummarySelect();
                cpm1.CompanywisePurchaseSummarySum();

                CompanywisePurchaseSummaryFromPurcdetModify cpd1 = new CompanywisePurchaseSummaryFromPurcdetModify();
                cpd1.DropProc();
                cpd1.CompanywisePurchaseSummaryGet();
                cpd1.CompanywisePurchaseSummarySumGet();

                ProductPriceCompareModify ppc = new ProductPriceCompareModify();
                ppc.DropProc();
                ppc.ProductPriceCompareByMdcode();

                PurchaseSalesExportModify pse = new PurchaseSalesExportModify();
                pse.DropProc();
                pse.PurchaseSalesReportAmount();

                PurchaseVatRegisterModify pvr = new PurchaseVatRegisterModify();
                pvr.DropProc();
                pvr.PurchaseVatReport();

                SupplierwisePurchaseDetailModify spd = new SupplierwisePurchaseDetailModify();
                spd.DropProc();
                spd.SupplierwisePurchaseDetailSelect();
                spd.SupplierwisePurchaseDetailSum();

                SupplierwisePurchaseSummaryModify sps = new SupplierwisePurchaseSummaryModify();
                sps.DropProc();
                sps.SupplierwisePurchaseSummarySelect();
                sps.SupplierwisePurchaseSummarySum();

                // SalesBookModify is the second-largest block. Its four tsales create calls come
                // first, then the alter calls, then the report and summary calls. A throw partway
                // leaves the remaining calls unrun.
                SalesBookModify sbm = new SalesBookModify();
                sbm.DropProc();
                sbm.tsalesbooCreate();
                sbm.tsalesbCreate();
                sbm.tsalesbookCreate();
                sbm.tsalesbookReportCreate();
                sbm.AlterSales();
                sbm.ReplistAlter();
                sbm.tsalesbookAlter();
                sbm.tsalesbookReportAlter();
                sbm.SalesBookByDateRange();
                sbm.SalesBookSelect();
                sbm.SalesBookSumSelect();
                sbm.MemberCount();
                sbm.GroupWiseReport();
                sbm.GroupwiseDiscountExport();
                sbm.ReferervsProduct();
                sbm.OrganizationSalesReportExport();
                sbm.IssueCompareReport();
                sbm.TokenReport();
                sbm.IssueDepartmentReport();
                sbm.IssueGroupwiseReport();
                sbm.SalesSummaryCopay();

                // DatewiseSalesSummaryModify calls a method named UserWiseSalesSummarySum.
                // UserwiseCashSummaryModify, the next block, calls UserWiseSalesSummary. They are
                // different types, so each method belongs to its own class.
                DatewiseSalesSummaryModify dss = new DatewiseSalesSummaryModify();
                dss.DropProc();
                dss.DatewiseSalesSummarySelect();
                dss.UserWiseSalesSummarySum();

                UserwiseCashSummaryModify ucm = new UserwiseCashSummaryModify();
                ucm.DropProc();
                ucm.UserWiseSalesSummary();

                PartywiseSalesSummaryModify pws = new PartywiseSalesSummaryModify();
                pws.DropProc();
                pws.PartyWiseSalesSummary();

                ProductwiseSalesByCategoryModify pby = new ProductwiseSalesByCategoryModify();
                pby.DropProc();
                pby.SalesReportByDrugCategory();

                InsuranceSalesReportModify insm = new InsuranceSalesReportModify();
                insm.DropProc();
                insm.InsuraceSalesReport();

                // psm1 is ProductwiseSummaryModify, which is distinct from psm
                // (ProductSetupModify) above.
                ProductwiseSummaryModify psm1 = new ProductwiseSummaryModify();
                psm1.DropProc();
                psm1.ProductwiseSummary();
                psm1.ProductwiseSummaryDivision();

                // nsm is NetSalesModify, and nsm1 below is NonSlowMovingProductModify.
                NetSalesModify nsm = new NetSalesModify();
                nsm.DropProc();
                nsm.NetSalesCreditCashPartyLedgerPan();
                nsm.NetSalesCreditCashPartyLedgerselect();

                // Together with the four blocks after it, this is the purchase-return set rerun by
                // PurchaseReturnReport(). There, these blocks start with the two companywise
                // blocks and this one comes third.
                PurchaseReturnBookModify prb = new PurchaseReturnBookModify();
                prb.DropProc();
                prb.PurchaseReturnRegister();
                prb.PurchaseReturnRegisterSum();

                CompanywisePurchaseReturnSummaryModify cpr = new CompanywisePurchaseReturnSummaryModify();
                cpr.DropProc();
                cpr.CompanywisePurchaseReturnSummary();
                cpr.CompanywisePurchaseReturnSummarySum();

                CompanywisePurchaseReturnSummaryFromPretdetModify cpt = new CompanywisePurchaseReturnSummaryFromPretdetModify();
                cpt.DropProc();
                cpt.CompanywisePurchaseReturnSummaryFromPredet();
                cpt.CompanywisePurchaseReturnSumFromPredet();

                SupplierwisePurchaseReturnDetailModify spt = new SupplierwisePurchaseReturnDetailModify();
                spt.DropProc();
                spt.SupplierwisePurchaseReturnDetail();
                spt.SupplierwisePurchaseReturnDetailSum();

                SupplierwisePurchaseReturnSummaryModify sprs = new SupplierwisePurchaseReturnSummaryModify();
                sprs.DropProc();
                sprs.SupplierwisePurchaseReturnSummary();
                sprs.SupplierwisePurchaseReturnSum();

                // AdjustmentBookModify, the adjustment summary and the adjustment stock list are
                // three separate blocks. Each starts its own DropProc.
                AdjustmentBookModify abm = new AdjustmentBookModify();
                abm.DropProc();
                abm.StockAdjustmentRegister();

                CompanywiseAdjustmentSummaryFromAdjrecModify cam = new CompanywiseAdjustmentSummaryFromAdjrecModify();
                cam.DropProc();
                cam.CompanyAdjustmentSummaryFromAdjrec();
                cam.CompanyAdjustmentSumFromAdjrec();

                AdjustmentStockListModify asl = new AdjustmentStockListModify();
                asl.DropProc();
                asl.AdjustmentStockListReport();

                // SalesReturnBookModify creates its temporary objects and alters them before its
                // insert, select and sum calls, in the written order.
                SalesReturnBookModify srb = new SalesReturnBookModify();
                srb.DropProc();
                srb.tCrnoteBookCreate();
                srb.tCrNotebookReport();
                srb.Altertemptable();
                srb.CrnoteExpiredCreate();
                srb.SalesReturnBookInsert();
                srb.SalesReturnBookSelect();
                srb.SalesReturnBookSum();

                DatewiseSalesReturnSummaryModify dsr = new DatewiseSalesReturnSummaryModify();
                dsr.DropProc();
                dsr.DateWiseSummaryCrnote();
                dsr.DateWiseSummaryCrnoteSum();

                UserwiseSalesReturnSummaryModify usm = new UserwiseSalesReturnSummaryModify();
                usm.DropProc();
                usm.UserWiseSummaryCrnote();
                usm.SalesRetunInvoiceDetails();

                PartywiseSalesReturnSummaryModify pwm = new PartywiseSalesReturnSummaryModify();
                pwm.DropProc();
                pwm.PartyWiseSummaryCrnote();

                // UserwiseCashSummarySelectModify is a different type from
                // UserwiseCashSummaryModify earlier. Both run in this request.
                UserwiseCashSummarySelectModify usms = new UserwiseCashSummarySelectModify();
                usms.DropProc();
                usms.tempUserCashCol();
                usms.UserwiseCashSummaryInsert();
                usms.UserwiseCashSummarySum();

                // InvoicewiseProfitLossModify calls tInvoiceProfit before its insert, summary and
                // sum methods.
                InvoicewiseProfitLossModify iwm = new InvoicewiseProfitLossModify();
                iwm.DropProc();
                iwm.tInvoiceProfit();
                iwm.InvoicewiseProfitLossInsert();
                iwm.InvoicewiseProfitLossSummary();
                iwm.InvoicewiseProfitLossSum();

                // pws1 is ProductwiseSalesModify, while pws is PartywiseSalesSummaryModify.
                ProductwiseSalesModify pws1 = new ProductwiseSalesModify();
                pws1.DropProc();
                pws1.ProductWiseSalesSummary();
                pws1.ProductWiseSalesSum();

                // SalesReverseEntryModify runs its check call, then CrNoteInsertFromSales, then
                // SalesReverseEntry, in that order.
                SalesReverseEntryModify sew = new SalesReverseEntryModify();
                sew.DropProc();
                sew.SalesEntryReverseCheck();
                sew.CrNoteInsertFromSales();
                sew.SalesReverseEntry();

                // CashToTellerModify inserts the hand-over before the teller entry, then selects.
                CashToTellerModify ctm = new CashToTellerModify();
                ctm.DropProc();
                ctm.CashHandOverInsert();
                ctm.CashToTellerInsert();
                ctm.CashToTellerSelect();

                PrintInvoiceModify pnm = new PrintInvoiceModify();
                pnm.DropProc();
                pnm.PrintInvoiceReport();

                CashFromCashierModify cfm = new CashFromCashierModify();
                cfm.DropProc();
                cfm.CashFromCashier();

                CashFromTellerModify cfc = new CashFromTellerModify();
                cfc.DropProc();
                cfc.CashFromTeller();

                // pwm1 is PharmacyDepartmentwiseStatementModify, which is distinct from pwm
                // (PartywiseSalesReturnSummaryModify).
                PharmacyDepartmentwiseStatementModify pwm1 = new PharmacyDepartmentwiseStatementModify();
                pwm1.DropProc();
                pwm1.DepartmentwiseStatement();

                PharmacyOrganizationDepartmentSummaryModify pdm1 = new PharmacyOrganizationDepartmentSummaryModify();
                pdm1.DropProc();
                pdm1.OrganizationDepartmentSummary();
                pdm1.OrganizationDepartmentSum();

                PharmacyOrganizationMemberStatementModify pom1 = new PharmacyOrganizationMemberStatementModify();
                pom1.DropProc();
                pom1.OrganizationMemberStatementSummary();
                pom1.OrganizationStatementSelect();

                PharmacyOrganizationStatementModify pos = new PharmacyOrganizationStatementModify();
                pos.DropProc();
                pos.OrganizationStatementSelect();

                PharmacyOrganizationStatementSummaryModify pss = new PharmacyOrganizationStatementSummaryModify();
                pss.DropProc();
                pss.OrganizationStatementSummary();
                pss.OrganizationStatementSum();

                PharmacyServiceCentreReportModify pcr = new PharmacyServiceCentreReportModify();
                pcr.DropProc();
                pcr.ServiceCentreReport();

                AreawiseCashReceiptSummaryModify acr = new AreawiseCashReceiptSummaryModify();
                acr.DropProc();
                acr.AreawiseCashReceiptSummary();
                acr.AreawiseCashReceiptSum();

                // cmrr holds CashReceiptBookModify. tRbookCreate runs right after DropProc and
                // before the insert and summary calls.
                CashReceiptBookModify cmrr = new CashReceiptBookModify();
                cmrr.DropProc();
                cmrr.tRbookCreate();
                cmrr.CashReceiptBookInsert();
                cmrr.CashReceiptBookSummary();
                cmrr.CashReceiptBookSum();

                DatewiseCashReceiptSummaryModify dcs1 = new DatewiseCashReceiptSummaryModify();
                dcs1.DropProc();
                dcs1.DatewiseCashReceiptSummary();
                dcs1.DatewiseCashReceiptSum();

                PartywiseCashReceiptDetailModify pcd = new PartywiseCashReceiptDetailModify();
                pcd.DropProc();
                pcd.PartywiseCashReceiptDetails();
                pcd.PartywiseCashReceiptDetailsSum();

                PartywiseCashReceiptSummaryModify pcs = new PartywiseCashReceiptSummaryModify();
                pcs.DropProc();
                pcs.PartwiseCashReceiptSummary();

                SalesmanCashReportModify scr = new SalesmanCashReportModify();
                scr.DropProc();
                scr.SalesmanCashReport();

                UserwiseCashReceiptSummaryModify ucs = new UserwiseCashReceiptSummaryModify();
                ucs.DropProc();
                ucs.UserwiseCashReceiptSummary();

                AreawiseDraftReceiptSummaryModify adr = new AreawiseDraftReceiptSummaryModify();
                adr.DropProc();
                adr.AreawiseDraftReceiptSummary();
                adr.AreawiseDraftReceiptSum();

                // drm1 is DraftReceiptBookModify, and drm2 below is DraftReceiptEntryModify. Both
                // are different from drm, which holds DrugRackMappingModify.
                DraftReceiptBookModify drm1 = new DraftReceiptBookModify();
                drm1.DropProc();
                drm1.tDraftsBookCreate();
                drm1.DraftReceiptBookInsert();
                drm1.DraftReceiptBookSummary();
                drm1.DraftReceiptBookSum();

                DatewiseDraftReceiptSummaryModify ddr = new DatewiseDraftReceiptSummaryModify();
                ddr.DropProc();
                ddr.DatewiseDraftReceiptSummary();
                ddr.DatewiseDraftReceiptSum();

                PartywiseDraftReceiptDetailModify pdr = new PartywiseDraftReceiptDetailModify();
                pdr.DropProc();
                pdr.PartywiseDraftReceiptDetailSummary();

                PartywiseDraftReceiptSummaryModify pst = new PartywiseDraftReceiptSummaryModify();
                pst.DropProc();
                pst.PartywiseDraftReceiptSummary();

                UserwiseDraftReceiptSummaryModify usd = new UserwiseDraftReceiptSummaryModify();
                usd.DropProc();
                usd.UserwiseDraftReceiptSummary();

                AreawiseDebitNotesummaryModify adm = new AreawiseDebitNotesummaryModify();
                adm.DropProc();
                adm.AreawiseDebitNoteSummary();
                adm.AreawiseDebitNoteSum();

                DebitNoteBookModify dbm = new DebitNoteBookModify();
                dbm.DropProc();
                dbm.DebitNoteBook();
                dbm.DebitNoteBookSum();

                DatewiseDebitNoteSummaryModify ddb = new DatewiseDebitNoteSummaryModify();
                ddb.DropProc();
                ddb.DatewiseDebitNoteSummary();
                ddb.DatewiseDebitNoteSum();

                PartywiseDebitNoteDetailModify pbd = new PartywiseDebitNoteDetailModify();
                pbd.DropProc();
                pbd.PartywiseDebitNoteDetail();

                PartywiseDebitNoteSummaryModify pbs = new PartywiseDebitNoteSummaryModify();
                pbs.DropProc();
                pbs.PartywiseDebitNoteSummary();

                UserwiseDebitNoteSummaryModify usn = new UserwiseDebitNoteSummaryModify();
                usn.DropProc();
                usn.UserwiseDebitNoteSummary();

                AreawiseCreditNotesummaryModify acn = new AreawiseCreditNotesummaryModify();
                acn.DropProc();
                acn.AreawiseCreditNoteSummary();
                acn.AreawiseCreditNoteSum();

                // CreditNoteBookModify has three alter calls, and all of them run before
                // CreditNoteBookInsert.
                CreditNoteBookModify cnb = new CreditNoteBookModify();
                cnb.DropProc();
                cnb.AlterCreditNote();
                cnb.AlterTable();
                cnb.AlterTableCrnote();
                cnb.CreditNoteBookInsert();
                cnb.CreditNoteBookSummary();
                cnb.CreditNoteBookSum();

                DatewiseCreditNoteSummaryModify dcn = new DatewiseCreditNoteSummaryModify();
                dcn.DropProc();
                dcn.DatewiseCreditNoteSummary();
                dcn.DatewiseCreditNoteSum();

                PartywiseCreditNoteDetailModify pcn = new PartywiseCreditNoteDetailModify();
                pcn.DropProc();
                pcn.PartywiseCreditNoteDetail();

                // pcd1 is PartywiseCreditNoteSummaryModify, which is unrelated to pcd
                // (PartywiseCashReceiptDetailModify).
                PartywiseCreditNoteSummaryModify pcd1 = new PartywiseCreditNoteSummaryModify();
                pcd1.DropProc();
                pcd1.PartywiseCreditNoteSummary();

                UserwiseCreditNoteSummaryModify ucm1 = new UserwiseCreditNoteSummaryModify();
                ucm1.DropProc();
                ucm1.UserwiseCreditNoteSummary();

                CashReceiptEntryModify crm = new CashReceiptEntryModify();
                crm.DropProc();
                crm.NarationSelect();
                crm.PartyBalance();
                crm.CashReceiptEntry();

                DraftReceiptEntryModify drm2 = new DraftReceiptEntryModify();
                drm2.DropProc();
                drm2.DraftsReceiptEntry();

                // DebitNoteEntryModify calls JmasterInsert before DebitNoteEntry.
                DebitNoteEntryModify dnm = new DebitNoteEntryModify();
                dnm.DropProc();
                dnm.JmasterInsert();
                dnm.DebitNoteEntry();

                CreditNoteEntryModify cpn = new CreditNoteEntryModify();
                cpn.DropProc();
                cpn.CreditNoteEntry();

                // The four edit helpers for cash receipts, drafts, debit notes and credit notes
                // each run display or balance calls, then update, then delete.
                CashReceiptEditModify cce = new CashReceiptEditModify();
                cce.DropProc();
                cce.CashReceiptBalance();
                cce.CashReceiptUpdate();
                cce.CashReceiptDelete();

                DraftReceiptEditModify dre = new DraftReceiptEditModify();
                dre.DropProc();
                dre.DraftReceiptEditDisplay();
                dre.DraftReceiptUpdate();
                dre.DraftReceiptDelete();

                DebitNoteEditModify dne = new DebitNoteEditModify();
                dne.DropProc();
                dne.DebitNoteEditDisplay();
                dne.DebitNoteUpdate();
                dne.DebitNoteDelete();

                CreditNoteEditModify cen = new CreditNoteEditModify();
                cen.DropProc();
                cen.CreditNoteEditDisplay();
                cen.CreditNoteUpdate();
                cen.CreditNoteDelete();

                CashCollectionModify ccm = new CashCollectionModify();
                ccm.DropProc();
                ccm.CashCollectionReport();

                // DebtorListModify and DebtorList1Modify are separate types in consecutive blocks.
                // The second creates tSubled before tledger.
                DebtorListModify dct = new DebtorListModify();
                dct.DropProc();
                dct.CreatetDebtorlist();
                dct.DebtorListInsert();
                dct.DebtorListSummary();
                dct.DebtorListSum();

                DebtorList1Modify dlm = new DebtorList1Modify();
                dlm.DropProc();
                dlm.tSubledCreate();
                dlm.tledgerCreate();
                dlm.DebtorList1Insertion();
                dlm.DebtorList1Summary();
                dlm.DebtorList1Sum();

                // sam is SuppliersAgeingModify, and sam1 near the end is SalesmanModify.
                SuppliersAgeingModify sam = new SuppliersAgeingModify();
                sam.DropProc();
                sam.SupplierAgeingsInsert();
                sam.SupplierAgeingsSummary();

                StockRegisterModify srm = new StockRegisterModify();
                srm.DropProc();
                srm.tStkRegCreate();
                srm.StockRegisterInsert();
                srm.StockRegisterSummary();
                srm.StockRegisterSum();

                // StockSalesSummaryModify calls StockSalesSummary before StockSalesInsert and
                // StockSummaryPriceUpdate, as written.
                StockSalesSummaryModify ssm = new StockSalesSummaryModify();
                ssm.DropProc();
                ssm.StockSalesSummary();
                ssm.StockSalesInsert();
                ssm.StockSummaryPriceUpdate();

                MaximumSalesModify mxm = new MaximumSalesModify();
                mxm.DropProc();
                mxm.MaximumSalesReport();

                StockBelowLimitModify sbl = new StockBelowLimitModify();
                sbl.DropProc();
                sbl.StockkBelowReport();

                NearExpiryProductModify nep = new NearExpiryProductModify();
                nep.DropProc();
                nep.NearExpiryProductList();
                nep.NearExpiryProductSum();

                NonSlowMovingProductModify nsm1 = new NonSlowMovingProductModify();
                nsm1.DropProc();
                nsm1.NonSlowMovingProduct();

                FreeGoodsMonthlySalesModify fmr = new FreeGoodsMonthlySalesModify();
                fmr.DropProc();
                fmr.FreeGoodsMonthlySalesList();

                // StockBalanaceAllwithTranIdModify calls tStockAllCreate first, then insert, the
                // two summary calls, and both export calls.
                StockBalanaceAllwithTranIdModify sat = new StockBalanaceAllwithTranIdModify();
                sat.DropProc();
                sat.tStockAllCreate();
                sat.StockBalanaceAllWithTranIdInsert();
                sat.StockBalanaceAllWithTranIdSummary();
                sat.StockBalanaceAllWithTranIdSummaryEach();
                sat.StockBalanaceAllWithTranIdExport();
                sat.StockBalanaceAllWithTranIdExport1();

                // RackwiseStockBalanceModify creates tStbalReport before any of its other calls.
                RackwiseStockBalanceModify rsm = new RackwiseStockBalanceModify();
                rsm.DropProc();
                rsm.tStbalReportCreate();
                rsm.StockListByRackId();
                rsm.StockBalanceInsert();
                rsm.StockBalanceSummary();
                rsm.StockBalanceSum();

                ItemwiseDepartmentStockModify isd = new ItemwiseDepartmentStockModify();
                isd.DropProc();
                isd.tDepartItemReportCreate();
                isd.ItemwiseDepartmentStockInsert();
                isd.ItemwiseDepartmentStockSummary();

                // AccountCodeSetupModify and the account-setup blocks after it come from the
                // Catalogue.AccountSetup namespaces. They still run in the same single sequence as
                // the pharmacy blocks.
                AccountCodeSetupModify acs = new AccountCodeSetupModify();
                acs.DropProc();
                acs.AcCodeInsert();
                acs.AcCodeUpdate();
                acs.AcCodeDelete();
                acs.GetCategory();
                acs.AcCodeSelectByItem();
                acs.AccodeSelectbygroupCode();
                acs.AccodeSelectSelector();
                acs.AccodeSelectDepreciationAndMaintenance();
                acs.AcCodeInsertUpdate();

                NarationModify nrd = new NarationModify();
                nrd.DropProc();
                nrd.NarationInsert();
                nrd.NarationUpdate();
                nrd.NarationDelete();

                GroupCodeSetupModify grp = new GroupCodeSetupModify();
                grp.DropProc();
                grp.GrCodeInsert();
                grp.GrCodeUpdate();
                grp.GrCodeSelect();
                grp.GrCodeInsertSelect();
                grp.GrcodeDbClickReport();
                grp.GrCodeDelete();

                SubGroupCodeSetupModify sub = new SubGroupCodeSetupModify();
                sub.DropProc();
                sub.SbCodeInsertSelect();

                CardListModify cdl = new CardListModify();
                cdl.DropProc();
                cdl.CardListInsert();
                cdl.CardlistSelect();

                // OpeningBalanceEntryModify calls OpbalDelete last, after the insert, update,
                // select, debit and credit calls.
                OpeningBalanceEntryModify obm = new OpeningBalanceEntryModify();
                obm.DropProc();
                obm.OpbalInsert();
                obm.OpbalUpdate();
                obm.OpbalSelect();
                obm.OpbalSelectbyfirmandbalance();
                obm.OpbalDebit();
                obm.OpbalCredit();
                obm.OpbalDelete();

                SectorModify sec = new SectorModify();
                sec.DropProc();
                sec.SectorInsert();
                sec.SectorUpdate();

                // SalesmanModify runs insert, update, then get.
                SalesmanModify sam1 = new SalesmanModify();
                sam1.DropProc();
                sam1.SalesmanInsert();
                sam1.SalesmanUpdate();
                sam1.SalesmanGet();

                PurchaseTermSetupModify prt = new PurchaseTermSetupModify();
                prt.DropProc();
                prt.PurchaseTermSelect();

                // The in-patient helpers follow the account-setup blocks. A failure in any earlier
                // block means none of them runs.
                InPatientCashReceiptRefundModify icr = new InPatientCashReceiptRefundModify();
                icr.DropProc();
                icr.InPatientCashReceiptRefundInsert();

                // IPDConsumptionReportModify calls AlterPartyvsprod first, before its insert,
                // summary and sum calls.
                IPDConsumptionReportModify icp = new IPDConsumptionReportModify();
                icp.DropProc();
                icp.AlterPartyvsprod();
                icp.IPDConsumptionReportInsert();
                icp.IPDConsumptionReportSummary();
                icp.IPDConsumptionReportSum();

                // dcn1 is DischargeCancelModify, which is distinct from dcn
                // (DatewiseCreditNoteSummaryModify).
                DischargeCancelModify dcn1 = new DischargeCancelModify();
                dcn1.DropProc();
                dcn1.DischargeCancel();

                // This is the last block. The method reaches Ok only after WardSelect returns.
                WardvsItemReportModify wvi = new WardvsItemReportModify();
                wvi.DropProc();
                wvi.DrugSelect();
                wvi.WardSelect();

                // Reached only if no call threw. Ok() gives status 200 with an empty body, so
                // callers tell success from failure by status code alone; there is no success flag
                // like the one in the error body.
                return Ok();
            }
            catch (Exception Ex)
            {
                // Only the top-level exception's Message is kept. The type, stack trace and any
                // InnerException are not sent, so a wrapped failure shows only the wrapper's text.
                var message = Ex.Message;

                // CreateResponse serializes the anonymous object through the configured
                // formatters. Under JSON, for example, it becomes an object with success set to
                // false and error holding the message, and ResponseMessage returns it with status
                // 500.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Runs only the SalesBillingModify sequence. It is identical to that block in Pharmacy()
        /// and can be run without the other blocks. Success and failure replies have the same shape
        /// as Pharmacy()'s.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Pharmacy/GoodSalesBilling")]
        public IHttpActionResult GoodSales()
        {
            try
            {
                // A fresh instance per request; nothing is reused from a Pharmacy() call made
                // earlier.
                SalesBillingModify sem = new SalesBillingModify();
                sem.DropProc();
                sem.CreatetempSalrec();
                sem.GetOldBatch();
                sem.TempSalrecInsert();
                sem.TempSalrecFetchInsert();
                sem.TempSalrecSelect();
                sem.TempSalrecSum();
                sem.TempSalrecEditbySn();
                sem.TempSalrecFetchEditbySn();
                sem.TempsalrecDeletebysn();
                sem.TempsalrecDeletebyMdcode();
                sem.TempDeleteByUserid();
                sem.SalesInsertAll();
                sem.GoodSalesReport();

                // Returned only after GoodSalesReport completes, with status 200 and no body.
                return Ok();
            }
            catch (Exception Ex)
            {
                // As in Pharmacy(), only the message text of the first exception reaches the
                // client.
                var message = Ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This route has no Pharmacy path segment. It runs the eight purchase blocks from
        /// Pharmacy(), each unchanged. The order differs in one place: PurchaseBookModify runs
        /// fourth here, while in Pharmacy() it runs before CompanywisePurchaseSummaryModify. A
        /// failure partway through therefore leaves a different set of blocks completed in each
        /// route.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/PurchaseReport")]
        public IHttpActionResult PurchaseReport()
        {
            try
            {
                // Runs first here, whereas in Pharmacy() the PurchaseBookModify block precedes it.
                CompanywisePurchaseSummaryModify cpm1 = new CompanywisePurchaseSummaryModify();
                cpm1.DropProc();
                cpm1.CompanywisePurchaseSummarySelect();
                cpm1.CompanywisePurchaseSummarySum();

                CompanywisePurchaseSummaryFromPurcdetModify cpd1 = new CompanywisePurchaseSummaryFromPurcdetModify();
                cpd1.DropProc();
                cpd1.CompanywisePurchaseSummaryGet();
                cpd1.CompanywisePurchaseSummarySumGet();

                ProductPriceCompareModify ppc = new ProductPriceCompareModify();
                ppc.DropProc();
                ppc.ProductPriceCompareByMdcode();

                // Placed after ProductPriceCompareModify, so a throw from any of the three blocks
                // above stops this route before PurchaseBookModify's DropProc runs.
                PurchaseBookModify pbm = new PurchaseBookModify();
                pbm.DropProc();
                pbm.CreateTable();
                pbm.PurchaseBookInsert();
                pbm.PurchaseBookSelect();
                pbm.PurchaseBookTotalSelect();
                pbm.DeleteByUseridFromtPurchBook();
                pbm.PurchStockHighLowPrice();
                pbm.PurchaseDetailExportSelect();
                pbm.ProductwisePurchaseExport();
                pbm.PurchaseReport();

                // The last four blocks keep the same relative order as in Pharmacy().
                PurchaseSalesExportModify pse = new PurchaseSalesExportModify();
                pse.DropProc();
                pse.PurchaseSalesReportAmount();

                PurchaseVatRegisterModify pvr = new PurchaseVatRegisterModify();
                pvr.DropProc();
                pvr.PurchaseVatReport();

                SupplierwisePurchaseDetailModify spd = new SupplierwisePurchaseDetailModify();
                spd.DropProc();
                spd.SupplierwisePurchaseDetailSelect();
                spd.SupplierwisePurchaseDetailSum();

                SupplierwisePurchaseSummaryModify sps = new SupplierwisePurchaseSummaryModify();
                sps.DropProc();
                sps.SupplierwisePurchaseSummarySelect();
                sps.SupplierwisePurchaseSummarySum();

                // Reached only when all eight blocks finish without an exception.
                return Ok();

            }
            catch (Exception Ex)
            {
                var message = Ex.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// This route also has no Pharmacy path segment. It runs the five purchase-return blocks in
        /// this order: the two companywise blocks, then PurchaseReturnBookModify, then the two
        /// supplierwise blocks. Pharmacy() runs PurchaseReturnBookModify first of these five.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/PurchaseReturnReport")]
        public IHttpActionResult PurchaseReturnReport()
        {
            try
            {
                CompanywisePurchaseReturnSummaryModify cpr = new CompanywisePurchaseReturnSummaryModify();
                cpr.DropProc();
                cpr.CompanywisePurchaseReturnSummary();
                cpr.CompanywisePurchaseReturnSummarySum();

                CompanywisePurchaseReturnSummaryFromPretdetModify cpt = new CompanywisePurchaseReturnSummaryFromPretdetModify();
                cpt.DropProc();
                cpt.CompanywisePurchaseReturnSummaryFromPredet();
                cpt.CompanywisePurchaseReturnSumFromPredet();

                // Runs third here but first in Pharmacy(), so a throw in either companywise block
                // above keeps it from running in this route.
                PurchaseReturnBookModify prb = new PurchaseReturnBookModify();
                prb.DropProc();
                prb.PurchaseReturnRegister();
                prb.PurchaseReturnRegisterSum();

                SupplierwisePurchaseReturnDetailModify spt = new SupplierwisePurchaseReturnDetailModify();
                spt.DropProc();
                spt.SupplierwisePurchaseReturnDetail();
                spt.SupplierwisePurchaseReturnDetailSum();

                SupplierwisePurchaseReturnSummaryModify sprs = new SupplierwisePurchaseReturnSummaryModify();
                sprs.DropProc();
                sprs.SupplierwisePurchaseReturnSummary();
                sprs.SupplierwisePurchaseReturnSum();



                // Status 200 with no body once SupplierwisePurchaseReturnSum returns.
                return Ok();
            }
            catch (Exception Ex)
            {
                var message = Ex.Message;

                // Same 500 reply shape as the other three endpoints, so clients can handle errors
                // from all four routes alike.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }
        #endregion
    }
}
