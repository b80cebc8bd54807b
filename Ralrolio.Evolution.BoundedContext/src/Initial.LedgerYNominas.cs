namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.2-31219")]
    public sealed partial class Initial : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.LedgerJournalEntries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Document = c.String(maxLength: 250, fixedLength: true),
                        Transaction = c.String(maxLength: 250),
                        Date = c.DateTime(nullable: false),
                        PostingDate = c.DateTime(nullable: false),
                        Description = c.String(unicode: false, nullable: false, maxLength: 300),
                        Statement = c.String(unicode: false, maxLength: 100),
                        BusinessPartner_Id = c.Int(nullable: false),
                        ExchangeRate_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.BusinessPartners", t => t.BusinessPartner_Id, cascadeDelete: true)
                .ForeignKey("dbo.CurrencyExchageRates", t => t.ExchangeRate_Id)
                .Index(t => t.BusinessPartner_Id)
                .Index(t => t.ExchangeRate_Id);
            
            CreateTable(
                "dbo.LedgerJournalEntryLines",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FiscalRange = c.Int(nullable: false),
                        PostingDay = c.Int(nullable: false),
                        Rate = c.Double(nullable: false),
                        Amount = c.Double(nullable: false),
                        Balance = c.Double(nullable: false),
                        AmountME = c.Double(nullable: false),
                        BalanceME = c.Double(nullable: false),
                        JournalEntry_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.LedgerJournalEntries", t => t.JournalEntry_Id, cascadeDelete: true)
                .Index(t => t.JournalEntry_Id);
            
            CreateTable(
                "dbo.LedgerChartOfAccounts",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        Level1 = c.String(),
                        Level2 = c.String(),
                        Level3 = c.String(),
                        Level4 = c.String(),
                        Level5 = c.String(),
                        Level6 = c.String(),
                        Level7 = c.String(),
                        Level8 = c.String(),
                        Level9 = c.String(),
                        LastLevel = c.Int(nullable: false),
                        FinancialStatement = c.Boolean(nullable: false),
                        ResultsStatement = c.Boolean(nullable: false),
                        Level = c.Int(nullable: false),
                        AccountableType = c.Int(nullable: false),
                        Parent_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.LedgerChartOfAccounts", t => t.Parent_Id)
                .Index(t => t.Parent_Id);
            
            CreateTable(
                "dbo.LedgerFiscalYearPeriods",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FiscalRange = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 50),
                        StarDate = c.DateTime(nullable: false),
                        EndDate = c.DateTime(nullable: false),
                        IsOpen = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PWFiscalYears",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Name = c.String(nullable: false, maxLength: 50),
                        StarDate = c.DateTime(nullable: false),
                        EndDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PWLaborDays",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Date = c.DateTime(nullable: false),
                        Holiday = c.Boolean(nullable: false),
                        Week = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PWPayRates",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Employee_Id = c.Int(nullable: false),
                        AmountPerHour = c.Double(nullable: false),
                        AmountPerMonth = c.Double(nullable: false),
                        AmountPerMonth1 = c.Double(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HrEmployees", t => t.Employee_Id, cascadeDelete: true)
                .Index(t => t.Employee_Id);
            
            CreateTable(
                "dbo.PWPayrollLaborHour",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Employee_Id = c.Int(),
                        Date = c.DateTime(nullable: false),
                        Regular = c.Int(nullable: false),
                        Day = c.Int(nullable: false),
                        Night = c.Int(nullable: false),
                        ExDaytime = c.Int(nullable: false),
                        ExNocturnal = c.Int(nullable: false),
                        ExDaytimeHoliday = c.Int(nullable: false),
                        ExNocturnalHoliday = c.Int(nullable: false),
                        WeekRecharge = c.Int(),
                        NightRecharge = c.Int(),
                        HolidayRecharge = c.Int(),
                        Thirteenth = c.Int(),
                        Fourteenth = c.Int(),
                        Incapacity = c.Int(),
                        Leisure = c.Int(),
                        Vacation = c.Int(),
                        ParentalLicense = c.Int(),
                        Maternity = c.Int(),
                        Bereavement = c.Int(),
                        MarriageLicense = c.Int(),
                        ElectioneeringLicense = c.Int(),
                        MobilizationDeployment = c.Int(),
                        JudicialChallenge = c.Int(),
                        InstitutionalQuota = c.Int(),
                        Holiday = c.Int(),
                        Absence = c.Int(),
                        Sundays = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.HrEmployees", t => t.Employee_Id)
                .Index(t => t.Employee_Id);
            
            CreateTable(
                "dbo.OPAccessoryItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Quantity = c.Double(nullable: false),
                        Price = c.Double(nullable: false),
                        Discount = c.Double(nullable: false),
                        Gross = c.Double(nullable: false),
                        VatAmount = c.Double(nullable: false),
                        SubTotal = c.Double(nullable: false),
                        AdditionalDiscount = c.Double(nullable: false),
                        Total = c.Double(nullable: false),
                        AdditionalTaxSpecificSurcharge = c.Double(nullable: false),
                        CollectionAmount = c.Double(nullable: false),
                        Type = c.Int(nullable: false),
                        AccessoryItemId = c.Int(nullable: false),
                        OperationId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.OPOperationItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Order = c.Int(nullable: false),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        Quantity = c.Double(nullable: false),
                        Price = c.Double(nullable: false),
                        Discount = c.Double(nullable: false),
                        Gross = c.Double(nullable: false),
                        VatAmount = c.Double(nullable: false),
                        SubTotal = c.Double(nullable: false),
                        AdditionalDiscount = c.Double(nullable: false),
                        Total = c.Double(nullable: false),
                        AdditionalTaxSpecificSurcharge = c.Double(nullable: false),
                        CollectionAmount = c.Double(nullable: false),
                        Type = c.Int(nullable: false),
                        ChargeType = c.Int(nullable: false),
                        ItemServiceId = c.Int(),
                        StockId = c.Int(),
                        Operation_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OPOperations", t => t.Operation_Id, cascadeDelete: true)
                .Index(t => t.Operation_Id);
            
            CreateTable(
                "dbo.OPValuations",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.String(maxLength: 50, fixedLength: true),
                        Time = c.DateTime(nullable: false),
                        IsConfirm = c.Boolean(nullable: false),
                        VehicleId = c.Int(),
                        HoldId = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.OPHolds", t => t.HoldId)
                .Index(t => t.HoldId);
            
            CreateTable(
                "dbo.OPValuationItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Part = c.String(maxLength: 250, fixedLength: true),
                        HourAmount = c.Double(nullable: false),
                        WorkForceAmount = c.Double(nullable: false),
                        MaterialAmount = c.Double(nullable: false),
                        TaxableSpecificSurchargeAmount = c.Double(nullable: false),
                        NonTaxSpecificSurchargeAmount = c.Double(nullable: false),
                        SubTotal = c.Double(nullable: false),
                        AdditionalTaxSpecificSurcharge = c.Double(nullable: false),
                        Total = c.Double(nullable: false),
                        ValuationId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.PRConfigurations",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Lookup = c.String(nullable: false, maxLength: 250, fixedLength: true),
                        Type = c.Int(nullable: false),
                        Location = c.Int(nullable: false),
                        Level = c.Int(nullable: false),
                        Category = c.Int(nullable: false),
                        Property = c.Int(nullable: false),
                        Value = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.CRDrafts",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        Number = c.String(maxLength: 11, fixedLength: true),
                        Date = c.DateTime(nullable: false),
                        Amount = c.Double(nullable: false),
                        FiscalDocumentId = c.String(maxLength: 10, fixedLength: true),
                        FiscalSeriesId = c.String(maxLength: 50, fixedLength: true),
                        FiscalNumber = c.String(maxLength: 9, fixedLength: true),
                        Description = c.String(maxLength: 250),
                        DepositCreditId = c.String(maxLength: 250),
                        CurrencyId = c.String(nullable: false, maxLength: 3, fixedLength: true),
                        CurrencyName = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        CurrencyExchangeRate = c.Double(nullable: false),
                        BusinessPartnerId = c.Int(nullable: false),
                        BusinessPartnerName = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        AccountablePlanId = c.Int(nullable: false),
                        AccountablePlan = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        BankId = c.Int(nullable: false),
                        BankName = c.String(nullable: false, maxLength: 50, fixedLength: true),
                        Portfolio = c.String(maxLength: 50, fixedLength: true),
                        BankStatementNumber = c.String(maxLength: 50, fixedLength: true),
                        CheckbookOwner = c.String(maxLength: 50, fixedLength: true),
                        EstimatedPaymentDate = c.DateTime(nullable: false),
                        BankDate = c.DateTime(nullable: false),
                        ManualExchangeRate = c.Double(nullable: false),
                        DefaultExchangeRate = c.Double(nullable: false),
                        Purchase = c.Boolean(nullable: false),
                        Cancellation = c.Boolean(nullable: false),
                        CancellationReason = c.String(maxLength: 15, fixedLength: true),
                        Status = c.Int(nullable: false),
                        Condition = c.Int(nullable: false),
                        DraftType = c.Int(nullable: false),
                        ControlId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.CRDraftItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Description = c.String(maxLength: 250, fixedLength: true),
                        Amount = c.Double(nullable: false),
                        DraftId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.CRDrafts", t => t.DraftId, cascadeDelete: true)
                .Index(t => t.DraftId);
            
            CreateTable(
                "dbo.FTQueryServerConfigurations",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        TINEmisor = c.String(),
                        Service = c.String(),
                        Port = c.String(),
                        Organization = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.FTSerieConfigurations",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        TINEmisor = c.String(),
                        DocTributariosaService = c.String(),
                        DocTributariosaPort = c.String(),
                        DocControlService = c.String(),
                        DocControlPort = c.String(),
                        Organization = c.String(),
                        CorverturaService = c.String(),
                        CorvertutaPort = c.String(),
                        ModoMockStatus = c.Boolean(nullable: false),
                        ModoMockUsername = c.Boolean(nullable: false),
                        ModoMocNumber = c.Boolean(nullable: false),
                        IgnorarErrorCorreo = c.Boolean(nullable: false),
                        OmitirRFCPendientes = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.FTRetentionCertificates",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.String(maxLength: 11, fixedLength: true),
                        CFDIVersion = c.String(maxLength: 5, fixedLength: true),
                        Time = c.DateTime(nullable: false),
                        SAT_Number = c.String(maxLength: 50, fixedLength: true),
                        SAT_Series = c.String(maxLength: 50, fixedLength: true),
                        SAT_Folio = c.String(maxLength: 50, fixedLength: true),
                        SAT_CertificateNumber = c.String(maxLength: 50, fixedLength: true),
                        SAT_MessageText = c.String(maxLength: 50, fixedLength: true),
                        SAT_DateTimeAuthorization = c.DateTime(nullable: false),
                        SAT_DigitalStamp = c.String(),
                        SAT_OriginalString = c.String(),
                        SAT_SignatorySAT = c.String(),
                        SAT_RFCProviderCertification = c.String(maxLength: 50, fixedLength: true),
                        SAT_Version = c.String(maxLength: 50, fixedLength: true),
                        UserLock = c.String(maxLength: 50, fixedLength: true),
                        DateTimeLock = c.DateTime(),
                        Statement_Id = c.Int(),
                        Issuer_Id = c.Int(nullable: false),
                        Receiver_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.FTRetentionCertificateFilingMedia",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DeliveryDevice = c.String(maxLength: 50, fixedLength: true),
                        EmailAdress = c.String(maxLength: 50, fixedLength: true),
                        WebAdress = c.String(maxLength: 50, fixedLength: true),
                        DomicileSeatFiscal = c.String(maxLength: 50, fixedLength: true),
                        RetentionCertificate_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FTRetentionCertificates", t => t.RetentionCertificate_Id, cascadeDelete: true)
                .Index(t => t.RetentionCertificate_Id);
            
            CreateTable(
                "dbo.FTRetentionCertificateRetentions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RetentionTax = c.String(maxLength: 2, fixedLength: true),
                        Type = c.String(maxLength: 6, fixedLength: true),
                        Base = c.Double(nullable: false),
                        Rate = c.Int(nullable: false),
                        Amount = c.Double(nullable: false),
                        Accrualplace = c.String(maxLength: 50, fixedLength: true),
                        Item = c.String(maxLength: 250, fixedLength: true),
                        RetentionCertificate_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.FTRetentionCertificates", t => t.RetentionCertificate_Id, cascadeDelete: true)
                .Index(t => t.RetentionCertificate_Id);
            
            CreateTable(
                "dbo.FTRetentionStatements",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Type = c.String(maxLength: 1, fixedLength: true),
                        Operation = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.FTRetentions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Tax = c.String(maxLength: 3, fixedLength: true),
                        Operation = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        Accrualplace = c.String(maxLength: 50, fixedLength: true),
                        Item = c.String(maxLength: 250, fixedLength: true),
                        Base = c.Double(nullable: false),
                        Rate = c.Double(nullable: false),
                        Amount = c.Double(nullable: false),
                        Statement_Id = c.Int(nullable: false),
                        Retention_Id = c.Int(nullable: false),
                        StockId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ISGoods",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ReferenceQty = c.Double(nullable: false),
                        Item_Id = c.Int(nullable: false),
                        Stock_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ISItems", t => t.Item_Id, cascadeDelete: true)
                .ForeignKey("dbo.ISStocks", t => t.Stock_Id, cascadeDelete: true)
                .Index(t => t.Item_Id)
                .Index(t => t.Stock_Id);
            
            CreateTable(
                "dbo.ISStocks",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UniqueId = c.String(maxLength: 250, fixedLength: true),
                        Code = c.String(maxLength: 250, fixedLength: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        Description = c.String(maxLength: 250),
                        UnitType = c.Int(nullable: false),
                        AverageCost = c.Double(nullable: false),
                        LastCost = c.Double(nullable: false),
                        Qty = c.Double(nullable: false),
                        ReferenceQty = c.Double(nullable: false),
                        Amount = c.Double(nullable: false),
                        ShelfNumber = c.String(maxLength: 50, fixedLength: true),
                        Plate = c.String(maxLength: 50, fixedLength: true),
                        Serial = c.String(maxLength: 50, fixedLength: true),
                        Engine = c.String(maxLength: 50, fixedLength: true),
                        Location = c.String(maxLength: 50, fixedLength: true),
                        EntryDate = c.DateTime(nullable: false),
                        ExitDate = c.DateTime(nullable: false),
                        Limit1 = c.Double(nullable: false),
                        Limit2 = c.Double(nullable: false),
                        Limit3 = c.Double(nullable: false),
                        Markup1 = c.Double(nullable: false),
                        Markup2 = c.Double(nullable: false),
                        Markup3 = c.Double(nullable: false),
                        MovementSupply = c.Boolean(nullable: false),
                        MovementDemand = c.Boolean(nullable: false),
                        Level = c.Int(nullable: false),
                        Category = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        Status = c.Int(nullable: false),
                        CondicionInnovacion = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondMgcInd = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondBorsaAM = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondAmortiYFiscali = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        Account_Id = c.Int(nullable: false),
                        ClassificationInvent_Id = c.Int(nullable: false),
                        Depreciation_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AREntryItems", t => t.Account_Id, cascadeDelete: true)
                .ForeignKey("dbo.AREntryItems", t => t.ClassificationInvent_Id)
                .ForeignKey("dbo.AREntryItems", t => t.Depreciation_Id)
                .Index(t => t.Account_Id)
                .Index(t => t.ClassificationInvent_Id)
                .Index(t => t.Depreciation_Id);
            
            CreateTable(
                "dbo.ISStockMovements",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UnitType = c.Int(nullable: false),
                        DocType = c.Int(nullable: false),
                        Store = c.String(maxLength: 50, fixedLength: true),
                        Line = c.String(maxLength: 50, fixedLength: true),
                        Class = c.Int(nullable: false),
                        EntryDate = c.DateTime(nullable: false),
                        EntryYear = c.Int(nullable: false),
                        EntryMonth = c.Int(nullable: false),
                        EntryDay = c.Int(nullable: false),
                        Document = c.String(maxLength: 250, fixedLength: true),
                        DocumentDate = c.DateTime(nullable: false),
                        Operator = c.String(maxLength: 50, fixedLength: true),
                        Description = c.String(maxLength: 250, fixedLength: true),
                        UnitCost = c.Double(nullable: false),
                        AmountEntry = c.Double(nullable: false),
                        ReferenceQty = c.Double(nullable: false),
                        BusinessPartnerId = c.Int(),
                        ItemId = c.Int(nullable: false),
                        StockId = c.Int(nullable: false),
                        AccountId = c.Int(nullable: false),
                        CostCenter_Id = c.Int(nullable: false),
                        SalePart_Id = c.Int(nullable: false),
                        ServicePart_Id = c.Int(nullable: false),
                        WarehouseCollectionId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AREntryItems", t => t.AccountId, cascadeDelete: true)
                .ForeignKey("dbo.AREntryItems", t => t.CostCenter_Id)
                .ForeignKey("dbo.AREntryItems", t => t.SalePart_Id)
                .ForeignKey("dbo.AREntryItems", t => t.ServicePart_Id)
                .Index(t => t.AccountId)
                .Index(t => t.CostCenter_Id)
                .Index(t => t.SalePart_Id)
                .Index(t => t.ServicePart_Id);
            
            CreateTable(
                "dbo.ISItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UniqueId = c.String(maxLength: 250, fixedLength: true),
                        Code = c.String(maxLength: 250, fixedLength: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        Description = c.String(maxLength: 250),
                        UnitType = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        Status = c.Int(nullable: false),
                        Category = c.Int(nullable: false),
                        Level = c.Int(nullable: false),
                        AvgCost = c.Boolean(nullable: false),
                        LastPurcharsedOn = c.DateTime(nullable: false),
                        CondicionInnovacion = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondMgcInd = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondBorsaAM = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        CondAmortiYFiscali = c.String(nullable: false, maxLength: 2, fixedLength: true),
                        ParentItem_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ISItems", t => t.ParentItem_Id)
                .Index(t => t.ParentItem_Id);
            
            CreateTable(
                "dbo.ISDepartments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        EMailDispatches = c.String(),
                        EMailDispatchesCC = c.String(),
                        EMailPartsRequisition = c.String(),
                        EMailPartsRequisitionCC = c.String(),
                        EMailPartsBudget = c.String(),
                        EMailPartsBudgetCC = c.String(),
                        Status = c.Int(nullable: false),
                        Operator_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AREntryItems", t => t.Operator_Id, cascadeDelete: true)
                .Index(t => t.Operator_Id);
            
            CreateTable(
                "dbo.ISAdministrator",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Operator_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.AREntryItems", t => t.Operator_Id, cascadeDelete: true)
                .Index(t => t.Operator_Id);
            
            CreateTable(
                "dbo.APProvisionBalances",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TransactionDate = c.DateTime(nullable: false),
                        DocumentCode = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        Amount = c.Double(nullable: false),
                        Balance = c.Double(nullable: false),
                        Doc = c.String(maxLength: 50),
                        OwnerId = c.Int(),
                        RecipientId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APProvisions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        TransactionDate = c.DateTime(nullable: false),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        CurrencyExchange = c.Double(nullable: false),
                        BalanceMortgage = c.Double(nullable: false),
                        BalancePayment = c.Double(nullable: false),
                        ControlCode = c.String(maxLength: 50),
                        ProvisionItems = c.Int(nullable: false),
                        ManualExchangeRate = c.Boolean(nullable: false),
                        Doc = c.String(maxLength: 50),
                        BusinessPartnerId = c.Int(),
                        CurrencyId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APProvisionItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FiscalId = c.Int(),
                        FiscalSeries = c.String(maxLength: 50),
                        FiscalNumber = c.String(maxLength: 11),
                        Description = c.String(),
                        ControlId = c.Int(),
                        UnitType = c.Int(nullable: false),
                        CurrencyExchange = c.Double(nullable: false),
                        AmountMN = c.Double(nullable: false),
                        AmountME = c.Double(nullable: false),
                        ProvisionId = c.Int(),
                        AccountableItemId = c.Int(),
                        CreditTerm = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.CRChequeBooks",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.Int(nullable: false),
                        Owner = c.String(maxLength: 50, fixedLength: true),
                        Account = c.String(maxLength: 50),
                        CurrencyExchange = c.Double(nullable: false),
                        Portfolio = c.String(maxLength: 1),
                        Beneficiary = c.String(maxLength: 250),
                        ControlCode = c.String(maxLength: 50),
                        CheckbookOwner = c.String(maxLength: 50),
                        Doc = c.String(maxLength: 50),
                        Description = c.String(maxLength: 250),
                        Date = c.DateTime(nullable: false),
                        DateToBank = c.DateTime(nullable: false),
                        ManualExchangeRate = c.Boolean(nullable: false),
                        Manual = c.Boolean(nullable: false),
                        Cancellation = c.Boolean(nullable: false),
                        CancellationReason = c.String(maxLength: 15),
                        PaymentForm = c.Int(nullable: false),
                        Condition = c.Int(nullable: false),
                        BusinessPartnerId = c.Int(),
                        AccountableItemId = c.Int(),
                        BankId = c.Int(),
                        ExchangeRateId = c.Int(),
                        CurrencyId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APDebitNoteBalances",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TransactionDate = c.DateTime(nullable: false),
                        DocumentCode = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        Amount = c.Double(nullable: false),
                        Balance = c.Double(nullable: false),
                        Doc = c.String(maxLength: 50),
                        OwnerId = c.Int(),
                        RecipientId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APDebitNotes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        TransactionDate = c.DateTime(nullable: false),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        CurrencyExchange = c.Double(nullable: false),
                        BalancePayment = c.Double(nullable: false),
                        ControlCode = c.String(maxLength: 50),
                        DebitNoteItems = c.Int(nullable: false),
                        ManualExchangeRate = c.Boolean(nullable: false),
                        Doc = c.String(maxLength: 50),
                        BusinessPartnerId = c.Int(),
                        CurrencyId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APDebitNoteItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FiscalId = c.Int(),
                        FiscalSeries = c.String(maxLength: 50),
                        FiscalNumber = c.String(maxLength: 11),
                        Description = c.String(),
                        ControlId = c.Int(),
                        UnitType = c.Int(nullable: false),
                        CurrencyExchange = c.Double(nullable: false),
                        AmountMN = c.Double(nullable: false),
                        AmountME = c.Double(nullable: false),
                        DebitNoteId = c.Int(),
                        AccountableItemId = c.Int(),
                        CreditTerm = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APCreditNoteBalances",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TransactionDate = c.DateTime(nullable: false),
                        DocumentCode = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        Amount = c.Double(nullable: false),
                        Balance = c.Double(nullable: false),
                        Doc = c.String(maxLength: 50),
                        OwnerId = c.Int(),
                        RecipientId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APCreditNotes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(maxLength: 3),
                        Document = c.String(maxLength: 50),
                        TransactionDate = c.DateTime(nullable: false),
                        PostingDate = c.DateTime(nullable: false),
                        FiscalPeriod = c.String(maxLength: 2),
                        Description = c.String(maxLength: 50),
                        CurrencyExchange = c.Double(nullable: false),
                        BalancePayment = c.Double(nullable: false),
                        ControlCode = c.String(maxLength: 50),
                        CreditNoteItems = c.Int(nullable: false),
                        ManualExchangeRate = c.Boolean(nullable: false),
                        Doc = c.String(maxLength: 50),
                        BusinessPartnerId = c.Int(),
                        CurrencyId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.APCreditNoteItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        FiscalId = c.Int(),
                        FiscalSeries = c.String(maxLength: 50),
                        FiscalNumber = c.String(maxLength: 11),
                        Description = c.String(),
                        ControlId = c.Int(),
                        UnitType = c.Int(nullable: false),
                        CurrencyExchange = c.Double(nullable: false),
                        AmountMN = c.Double(nullable: false),
                        AmountME = c.Double(nullable: false),
                        CreditNoteId = c.Int(),
                        AccountableItemId = c.Int(),
                        CreditTerm = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.GEProjects",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        BusinessPartnerId = c.Int(),
                        CurrencyId = c.Int(),
                        ProjectManagerId = c.Int(),
                        ExchangeRateId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.GEWorkOrders",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        State = c.Int(nullable: false),
                        ProjectId = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.GEWorkOrderItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50, fixedLength: true),
                        Date = c.DateTime(nullable: false),
                        Service = c.String(maxLength: 50, fixedLength: true),
                        Week = c.String(maxLength: 50, fixedLength: true),
                        Unit = c.String(maxLength: 50, fixedLength: true),
                        Quantity = c.Double(nullable: false),
                        Discount = c.Double(nullable: false),
                        Tax = c.Double(nullable: false),
                        Price = c.Double(nullable: false),
                        Type = c.Int(nullable: false),
                        Depth = c.Int(nullable: false),
                        Level = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                        UnitType = c.Int(nullable: false),
                        ControlId = c.Int(),
                        BusinessPartnerId = c.Int(),
                        EmployeeId = c.Int(),
                        WorkOrderId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ISAdministrator", "Operator_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISDepartments", "Operator_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISItems", "ParentItem_Id", "dbo.ISItems");
            DropForeignKey("dbo.ISStockMovements", "ServicePart_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStockMovements", "SalePart_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStockMovements", "CostCenter_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStockMovements", "AccountId", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStocks", "Depreciation_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStocks", "ClassificationInvent_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISStocks", "Account_Id", "dbo.AREntryItems");
            DropForeignKey("dbo.ISGoods", "Stock_Id", "dbo.ISStocks");
            DropForeignKey("dbo.ISGoods", "Item_Id", "dbo.ISItems");
            DropForeignKey("dbo.FTRetentionCertificateRetentions", "RetentionCertificate_Id", "dbo.FTRetentionCertificates");
            DropForeignKey("dbo.FTRetentionCertificateFilingMedia", "RetentionCertificate_Id", "dbo.FTRetentionCertificates");
            DropForeignKey("dbo.CRDraftItems", "DraftId", "dbo.CRDrafts");
            DropForeignKey("dbo.OPValuations", "HoldId", "dbo.OPHolds");
            DropForeignKey("dbo.OPOperationItems", "Operation_Id", "dbo.OPOperations");
            DropForeignKey("dbo.PWPayrollLaborHour", "Employee_Id", "dbo.HrEmployees");
            DropForeignKey("dbo.PWPayRates", "Employee_Id", "dbo.HrEmployees");
            DropIndex("dbo.ISAdministrator", new[] { "Operator_Id" });
            DropIndex("dbo.ISDepartments", new[] { "Operator_Id" });
            DropIndex("dbo.ISItems", new[] { "ParentItem_Id" });
            DropIndex("dbo.ISStockMovements", new[] { "ServicePart_Id" });
            DropIndex("dbo.ISStockMovements", new[] { "SalePart_Id" });
            DropIndex("dbo.ISStockMovements", new[] { "CostCenter_Id" });
            DropIndex("dbo.ISStockMovements", new[] { "AccountId" });
            DropIndex("dbo.ISStocks", new[] { "Depreciation_Id" });
            DropIndex("dbo.ISStocks", new[] { "ClassificationInvent_Id" });
            DropIndex("dbo.ISStocks", new[] { "Account_Id" });
            DropIndex("dbo.ISGoods", new[] { "Stock_Id" });
            DropIndex("dbo.ISGoods", new[] { "Item_Id" });
            DropIndex("dbo.FTRetentionCertificateRetentions", new[] { "RetentionCertificate_Id" });
            DropIndex("dbo.FTRetentionCertificateFilingMedia", new[] { "RetentionCertificate_Id" });
            DropIndex("dbo.CRDraftItems", new[] { "DraftId" });
            DropIndex("dbo.OPValuations", new[] { "HoldId" });
            DropIndex("dbo.OPOperationItems", new[] { "Operation_Id" });
            DropIndex("dbo.PWPayrollLaborHour", new[] { "Employee_Id" });
            DropIndex("dbo.PWPayRates", new[] { "Employee_Id" });
            DropTable("dbo.GEWorkOrderItems");
            DropTable("dbo.GEWorkOrders");
            DropTable("dbo.GEProjects");
            DropTable("dbo.APCreditNoteItems");
            DropTable("dbo.APCreditNotes");
            DropTable("dbo.APCreditNoteBalances");
            DropTable("dbo.APDebitNoteItems");
            DropTable("dbo.APDebitNotes");
            DropTable("dbo.APDebitNoteBalances");
            DropTable("dbo.CRChequeBooks");
            DropTable("dbo.APProvisionItems");
            DropTable("dbo.APProvisions");
            DropTable("dbo.APProvisionBalances");
            DropTable("dbo.ISAdministrator");
            DropTable("dbo.ISDepartments");
            DropTable("dbo.ISItems");
            DropTable("dbo.ISStockMovements");
            DropTable("dbo.ISStocks");
            DropTable("dbo.ISGoods");
            DropTable("dbo.FTRetentions");
            DropTable("dbo.FTRetentionStatements");
            DropTable("dbo.FTRetentionCertificateRetentions");
            DropTable("dbo.FTRetentionCertificateFilingMedia");
            DropTable("dbo.FTRetentionCertificates");
            DropTable("dbo.FTSerieConfigurations");
            DropTable("dbo.FTQueryServerConfigurations");
            DropTable("dbo.CRDraftItems");
            DropTable("dbo.CRDrafts");
            DropTable("dbo.PRConfigurations");
            DropTable("dbo.OPValuationItems");
            DropTable("dbo.OPValuations");
            DropTable("dbo.OPOperationItems");
            DropTable("dbo.OPAccessoryItems");
            DropTable("dbo.PWPayrollLaborHour");
            DropTable("dbo.PWPayRates");
            DropTable("dbo.PWLaborDays");
            DropTable("dbo.PWFiscalYears");
            DropTable("dbo.LedgerFiscalYearPeriods");
            DropTable("dbo.LedgerChartOfAccounts");
            DropTable("dbo.LedgerJournalEntryLines");
            DropTable("dbo.LedgerJournalEntries");
        }
    }
}
