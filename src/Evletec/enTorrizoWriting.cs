namespace Evletec;

/// <summary>
/// Members take implicit values from 0 upward in declaration order, so inserting, removing or
/// reordering a member shifts the number of every member after it. System.Text.Json writes enums as
/// numbers unless a string converter is configured, so any stored or sent number would then name a
/// different text. Add new keys at the end when values are persisted. The trailing comment on each
/// member holds the English text for that key.
/// </summary>
public enum enTorrizoWriting {
   /// <summary>
   /// The double-underscore keys come first and so hold values 0 and 1. They describe the language
   /// itself: a long form and a short form.
   /// </summary>
   __lang_long, // Hello from c#
   __lang_short, // hll frm c#
   /// <summary>
   /// The single leading underscore only affects where the key falls in the list; it takes the next
   /// implicit value like any other member.
   /// </summary>
   _DemoRun, // Demo Runs in memory
   about_the_app, // About the App
   action_copypaste_copy, // Copy (action)
   action_copypaste_paste, // Paste
   action_do_addCustomersToDb, // Add Customers to Db
   action_do_addSkuProductsToTheDb, // Add SkuProductsToTheDb
   action_do_calculate, // Calculate
   action_do_clearGeneric, // Erase
   action_do_createDraftInvoiceAccordingToSkuProductComposition, // CreateDraftInvoiceAccordingToSkuProductComposition
   action_do_deleteAllGeneric, // Delete All
   action_do_deleteGeneric, // Delete
   action_do_displayTheList, // Display the List
   action_do_doTheJob, // Do the Job
   action_do_download, // Download
   action_do_duplicateInvoicesLineItem, // Duplicate Invoice's Line Item
   action_do_endCurrentUsersSession, // End current user's session
   action_do_exit_generally, // Exit
   action_do_exportTemplateToFile, // Export Template To File
   action_do_exportVoidedCashTxsToExcelFile, // Export Voided Cash Txs to File
   action_do_exportVoidedInvoicesToExcelFile, // Export Voided Invoices to File
   action_do_goToTheCurrentLineItemOfTheInvoice, // Go to the current line item of the invoice
   action_do_importTemplateFromFile, // Import Template From File
   action_do_logIn, // Log In
   action_do_moveTheRowPosition, // Move the Row Position
   action_do_newCode, // New Code
   action_do_openDataFolder, // Open Data Folder
   action_do_openGeneric, // Open
   action_do_openTheDefinitionCardDirectory, // Open the Definition Card Directory...
   action_do_openTheFirstDraft, // Open the First Draft
   action_do_preview, // Preview
   action_do_print, // Print
   action_do_printTheseInvoicesJoinedCombined, // Print these Invoice Joined Combined
   action_do_qrCodeFromInput, // QRCode From Text...
   action_do_readFromExcelFile, // Read from Excel File
   action_do_readFromFile, // Read From File
   action_do_readFromJsonFile, // Read from Json file
   action_do_reCalculate, // reCalculate...
   action_do_removeThisRow, // Remove this row
   action_do_saveBackupToFile, // Save a Backup to File
   action_do_saveDraftCashTx, // Save as Draft Cash Tx
   action_do_saveEditOfExistingItem, // Save Edit of Existing Item
   action_do_saveGeneric, // Save
   action_do_saveNewDraftInvoice, // Save new Draft Invoice
   action_do_saveNewItem, // Save New Item
   action_do_saveNewTuckedAwayInvoice, // Save as Tucked Away
   action_do_saveToExcelFile, // Save to Excel File
   action_do_saveToFile, // Save To File...
   action_do_saveToJsonFile, // Save to Json file
   action_do_saveTuckedAwayCashTx, // Save Tucked away Cashtx
   action_do_searchForBook, // Search for Book 
   action_do_searchForCustomer, // Search for Customer
   action_do_searchForDraftCashTx, // Search for Draft Cash Tx
   action_do_searchForDraftInvoice, // Search for Draft
   action_do_searchForFrequentlyUsedSkuProducts, // Search for Frequently Used Sku Products
   action_do_searchForSkuProduct, // Search for Sku Product
   action_do_searchForSkuProductInThisInvoice, // Search for Sku Product in this Invoice...
   action_do_searchForTuckedAwayCashTx, // Search for Tucked away Cash Tx
   action_do_searchForTuckedAwayInvoice, // Search for Tucked away
   action_do_searchForTypeOfInvoice, // Search for Type of Invoice
   action_do_searchForTypeOfPayment, // Search for Type of Payment
   action_do_sendGeneric, // Send
   action_do_show_generally, // Show
   action_do_showChangeLog, // Show Change Log
   action_do_showDatabaseInfo, // Show Database Info
   action_do_showHide, // Show/Hide
   action_do_showIDs, // Show IDs
   action_do_showInternetDateTime, // Show Internet Date/Time
   action_do_showRecentEventsOfTheApplication, // Show  Recent Events of the Application
   action_do_showTheseOnes, // Show these ones
   action_do_start, // Start
   action_do_subtractFoundInvoiceFromCurrentOne, // Subtract found Invoice from current one...
   action_do_switchToAnotherUser, // Switch to another user
   action_do_toExcel, // To Excel
   action_do_upload, // Upload
   action_error_failedToDelete, // Failed to Delete
   action_error_failedToMarkAsInvalid, // Failed to Mark as Invalid
   action_error_failedToPrint, // Failed to Print
   action_error_failedToSave, // Failed to Save
   action_error_failedToSaveModifications, // Failed to Save Modifications
   action_error_failedToSaveNewItem, // Failed to Save New Item
   action_msg_deletedSuccessfully, // Deleted Successfully!
   action_msg_modificationsSavedSuccessfully, // Modifications are Saved!
   action_msg_newItemSavedSuccessfully, // New Item is Saved!
   action_msg_printedSuccessfully, // Printed Successfully!
   action_msg_savedSuccessfully, // Saved Successfully!
   action_msg_successfullyMarkedAsInvalid, // Success, This Transaction is Marked as Invalid!
   action_okcancel_cancel, // Cancel
   action_okcancel_ok, // OK
   action_qst_deleteAll, // Delete All?
   address_all_parts, // Address
   address_city_generally, // City
   address_flatFull_generally, // Apartment
   address_flatShort_generally, // Apt.
   address_generally, // Address
   address_house_generally, // House
   address_housingFull_generally, // Block
   address_housingShort_generally, // Bl.
   address_province_generally, // Province
   address_street_generally, // Street
   address_village_generally, // Village
   alloweProhibitedPair_allAreProhibited, // Everything is Prohibited
   alloweProhibitedPair_copyPaste_allowedOnes, // enTorrizoWriting(This is the list of ) : Allowed Ones
   alloweProhibitedPair_copyPaste_both, // Allowed and Prohibited Ones
   alloweProhibitedPair_copyPaste_prohibitedOnes, // enTorrizoWriting(This is the list of ) : Prohibited Ones
   /// <summary>
   /// {0} is a composite-format placeholder. Every translation must keep it, or the count passed in
   /// will not appear; a placeholder index with no matching argument makes string.Format throw a
   /// FormatException.
   /// </summary>
   alloweProhibitedPair_howMany_allowedOnes, // Allowed Ones (Total {0})
   alloweProhibitedPair_howMany_prohibitedOnes, // Prohibited Ones (Total {0})
   app_actionExportThisVersionZipped, // Export this version of the App (zipped)...
   app_autoUpdate_couldntParseAutoUpdateInfo, // Could not read Auto Update Info!
   app_autoUpdate_currentVersionIsUpToDate, // Current version is up-to-date!
   app_autoUpdate_failedToDownloadUpdate, // Failed to download Update!
   app_autoUpdate_nowDownloadingUpdate, // Downloading Update, please wait...
   app_autoUpdate_progressOfDownload, // Download Progress
   app_autoUpdate_qstDownloadNewVersion, // Download latest version?
   app_autoUpdate_successfullyDownloadedUpdate, // Current Version Updated!
   app_autoUpdate_tellingThatNewerVersionExists, // New Version is Available!
   app_mode_draft, // App is in Draft Mode
   app_mode_full, // App is in Full Mode
   app_mode_title, // App Mode
   app_nowAppIsClosing, // Closing the app, please wait....
   app_successfullyExportedThisAppZipped, // Successfully Exported This App (zipped)!
   auxPrices_priceType_addToBase, // Price is Relative: base + 5 %
   auxPrices_priceType_manualPrice, // Price Type is Manual, No Relation
   auxPrices_priceType_subtractFromBase, // Price is Relative: base - 5 %
   background_image, // Background Image
   barcode_ean8_13_autoCompleteExplanation, // if you leave this box empty we will generate it, if you provide a shorter code we append 0s to make it 8 or 13 digits in total, if you enter a 12 digit number we append 1 digit check sum to make EAN-13, if you enter a 7 digit number we append 1 digit check sum to make EAN-8
   cache_butSomeEssentialDocsNotFound, // But some essential documents were not found 
   cache_comparingRemoteAndLocalDocumentCounts, // Comparing Remote and Local Document Counts ... please wait
   /// <summary>
   /// This takes three arguments in a fixed order: the batch size, then the current position, then
   /// the total. For example, "Converting 500 documents (2 out of 8)". A translation may move the
   /// placeholders around, but each index must stay tied to the same argument.
   /// </summary>
   cache_convertingThisNumberOfDocumentsThisSequenceOutOfThisTotalSequence, // Converting {0} documents ({1} out of {2}) ... please wait
   cache_couldNotReadDateFromTheServer, // Could not read Date from the Server. Please check Signal Strength
   cache_couldNotRefreshCache, // Could not update the Cache
   cache_couldNotSetFingerprintForLocalDb, // Could not Set Fingerprint for Local Db
   cache_dateOnServerAndThisDeviceShouldNoBeMoreThan15MinutesApart, // Date on the Server and this Device Should not be more than 15minutes apart!
   cache_dateOnTheServerIsBeforeThanTheLastReadOne, // Date on the Server Is Before Than The Last Read One.
   cache_dbContainsDocument_infoOnemli, // Local Db Does Not Contain {0} Document: '{1}'
   cache_localAndRemoteDatabasesFingerprintsMismatch, // Remote and Local Dabases do not match!
   cache_localdb_processingcache, // Processing the Cache ... please wait
   cache_localdb_reading_inboundInvoices, // Reading Inbound Invoices From Db...
   cache_parseCacheFromLocalDbIsNull, // Parse Cache from local db is null!!
   cache_processingThisNumberOfDocumentsThisSequenceOutOfThisTotalSequence, // Processing {0} documents... ({1} out of {2})
   cache_proposeToCorrectClockIfItWasSetBack, // This is the number of seconds between device time and Couchdb server time, if device time is ahead, difference shoould be displayed in a negative number
   cache_refresh_numberOfPendingDocsToProcess, // Number of Pending Docs To Process = {0}
   /// <summary>
   /// The text is nothing but placeholders and separators, so a translation should keep it as it is
   /// apart from the "Seq" label.
   /// </summary>
   cache_rowIDandSequenceOfTheError, // {0} | Seq {1}, {2}
   cache_timeOnServer, // {0} Time on Server
   cache_timeOnThisDevice, // {0} Time on This Device
   carryBalancesForward_backupFailedToBeSaved, // Backup has Failed!
   carryBalancesForward_backupWasSavedSuccessfully, // Backup is Saved Successfully
   carryBalancesForward_deleteTransactionsBeforeThisDate, // Delete transactions before this date
   carryBalancesForward_deleteTransactionsRegardlessDate, // Delete transactions regardless of date
   carryBalancesForward_doDeleteTransactions, // Do Delete Transactions
   carryBalancesForward_noTransactionsWereFoundForDeleting, // No Transactions Were Found For Deleting
   carryBalancesForward_nowDeletingTransactions, // Now Deleting Transactions ...
   carryBalancesForward_option_deleteActiveDraftAndTuckedawayTransactions, // Delete Active Drafts and Tucked away Transactions too
   carryBalancesForward_option_deleteEventObjects, // Delete Event Objects
   carryBalancesForward_option_deleteNonactiveDraftAndTuckedawayTransactions, // Delete InActive and InValid Drafts and Tucked away Transactions too
   carryBalancesForward_option_deleteVoidedTransactionsWhenDeletingRegardlessDate, // Delete Voided Transactions too
   carryBalancesForward_option_totalDeletionOfAllTransactions, // Delete Everything Regardless Date!
   carryBalancesForward_partialDeletingCanNotBeDoneIfThereIsForbiddenWarehouseBookCustomerSkuForThisUser, // Carry Forward Balances and Partial Deleting Can Not be Done If Some Warehouse/Book/Customer/Sku is Forbidden For this User!
   carryBalancesForward_title_deleteThisObjectsIfPossible, // Delete These, If Possible
   cashDrawer_type_connectedToReceiptPrinter, // Connected to the receipt printer
   cashDrawer_type_otherProgramOpensIt, // Other program opens it
   cashtx_belongsToInvoiceTitle, // Belongs to this Invoice
   cashtx_pleaseConfirmMarkingAsInvalid, // Please Confirm Marking the Transaction as Invalid
   changelogentry_added, // Added
   changelogentry_changed, // Changed
   changelogentry_fixed, // Fixed
   changelogentry_warning, // Warning!
   changetype_didNotChange, // enTorrizoWriting(Change Type) : [did not change]
   changetype_doesNotChange, // [does not change]
   chat_inner_messageToBeSent, // Message to be sent
   chat_inner_messageToSendCanNotBeNull, // Message to send can not be null!
   clipboard_copyCustomerIds, // Copy Customer IDs
   clipboard_copySkuProductIds, // Copy Sku Product IDs
   clipboard_customersInClipboard, // Customers in the ClipBoard
   clipboard_skuProductsInClipboard, // Sku Products in the ClipBoard
   cmn_msg_nowSendingObject, // Sending ... {0}
   colorName_blue, // Blue
   colorName_green, // Green
   colorName_red, // Red
   colorName_yellow, // Yellow
   command_undoredo_redo, // enTorrizoWriting(Command) : Redo
   command_undoredo_undo, // enTorrizoWriting(Command) : Undo
   commandsGlobal_command_clear, // enTorrizoWriting(Command on the Global level) : Clear
   commandsGlobal_command_crud_addSaveNewObject, // Add (Save) a New {0}
   commandsGlobal_command_crud_delete, // Delete
   commandsGlobal_command_crud_markAsInvalid, // Mark as Invalid
   commandsGlobal_command_crud_modifyExistingSaveEdits, // Modify Existing {0} Save Edits
   commandsGlobal_command_forceRefreshCache, // Force Refresh the Cache
   commandsGlobal_command_forciblyVoidTransactions, // enTorrizoWriting(Command on the Global level) : Forcibly Void Transaction(s)...
   commandsGlobal_command_print, // Print
   commandsGlobal_command_saveToAnExcelFile, // Write to an Excel File
   commandsGlobal_command_search_cashTransaction, // Search for a: Cash Transaction
   commandsGlobal_command_search_customer, // Search for: Customer
   commandsGlobal_command_search_invoice, // Search for an: Invoice
   commandsGlobal_command_search_sku, // Search for a: Sku
   commandsGlobal_command_search_user, // Search for a: User
   commandsGlobal_completedRemovingDraftAndTuckedAwayTxFromLocalDb, // Completed Removing Draft And Tucked Away Transactions From Local Db
   commandsGlobal_donotifyabout_draftInvoice, // Notify of New Sale Order
   commandsGlobal_donotifyabout_orderToPrepareProduct, // Notify of Finished Sale Order
   commandsGlobal_doRemoveInActiveDraftAndTuckedAwayTxFromLocalDb, // Do Remove Inactive/Invalid Draft And Tucked Away Transactions From Local Db
   commandsGlobal_doShowChangeLog, // View CHANGELOG...
   commandsGlobal_touchScreenInvoiceSettings, // TouchScreen Invoice Settings
   commandsGlobal_unlockKeyForPeriod_doRepairKey, // Repair Unlock Key
   commandsGlobal_unlockKeyForPeriod_keyWasRepairedSuccessfully, // Key was Repaired!
   commandsGlobal_unlockKeyForPeriod_repairingTheKey, // Repairing the License Key ... please wait
   common_additionalMeasuresPlural_general, // Additional Measures
   common_additionalMeasuresRatioToMainMeasure_generally, // Additional Measure, 1 : main measure
   common_addSubtract_addThis, // Add this Many...
   common_addSubtract_subtractThis, // Subtract this Many...
   common_addSubtractThisPercentageFromToPrices_generally, // Add/Subtract this Percentage from/to Prices?
   common_allnone_all, // enTorrizoWriting(All/None) : All
   common_arbitrary_props, // Properties
   common_arbitrary_values, // Values
   common_askConfirmationForClearAction, // Clear All?
   common_askToRepeatPassword, // Please Repeat the Password
   common_attentionTitle, // Attention!
   common_automaticLowercase, // Automatic, Lowercase
   common_averagePurchasePrice_generally, // Average Purchase Price
   common_balance_current, // Current Balance
   common_balance_generally, // Balance
   common_balance_resulting, // Resulting Balance
   common_balanceOfBookAfterTransaction, // Balance of the book once the transaction is complete
   common_balanceOfCustomerOrCustomers_generally, // Balance of Customer or Customers
   common_barcode_barcodeOfSelf, // Barcode
   common_barcode_generally, // Barcode
   common_barcodeFirst_generally, // Barcode 1
   common_barcodeOfSkuProduct_generally, // Barcode of Product
   common_barcodeReaderSettings_generally, // Barcode Reader Settings
   common_barcodesAll_generally, // All Barcodes
   common_barcodeScale_generally, // Barcode Scale
   common_barcodesPlural_generally, // Barcodes
   common_baudRate_generally, // BaudRate
   common_birthdaySingular, // Birthday
   common_birthdaysPlural, // Birthdays
   common_bookSingular, // Book
   common_booksPlural, // Books
   common_bulkEditOfCustomers_generally, // Bulk Edit of Customers
   common_bulkEditOfSkuProducts_generally, // Bulk Edit of Sku Products
   common_byDate, // By Date
   common_byRegion_generally, // By Region
   common_cache_buildingCache, // Building Cache, please wait ...
   common_cache_gettingCacheFromServer, // Getting Cache from the Server ... please wait
   common_cache_refreshingCache, // Updating Cache, please wait ...
   common_carryForwardBalances_generally, // Carry Forward Balances and Delete Old Transactions
   common_cashDrawer_generally, // Cash Drawer
   common_cashier_generally, // Cashier
   common_cashtxSingular_generally, // Cash Transaction
   common_cashtxSingular_invalidOne, // Invalid Cash Transaction
   common_cashtxsPlural_generally, // Cash Transactions
   common_cashtxsPlural_invalidOnes, // Invalid Cash Transactions
   common_cashtxTypeTitle, // Cash Transaction Type
   common_category_other, // Other
   common_changeMoney_generally, // Change
   common_checkForNewVersionUpdate, // Check for new Version Update
   common_codeForCountryTitle, // Country Code
   common_codeForCurrencyTitle, // Currency Code
   common_codeForDistributorTitle, // Distributor Code
   common_codeForFileNameTitle, // File Name
   common_codeOfProduct_generally, // Code of Product
   common_colorOf_generally, // Color
   common_companyCodeTitle, // Company Code
   common_companyDivisionSingular, // Division of Company
   common_companyOrEnterpreneursName_generally, // Company or Entrepreneurs Name
   common_compositionOfConsistsOf_generally, // Composition (Consists of)
   common_condition, // Condition
   common_conditionNumberOfDraftInvoiceDefaultSendingToWhom, // Send Drafts to
   common_conditions_generally, // Conditions
   common_conflictCount, // Total Number of Document Conflicts = {0}
   common_costPrice_generally, // Cost Price
   common_countNumberOfItems, // Number of Items
   common_currency_exchangeRateSingular, // Exchange Rate
   common_currencyName_generally, // Currency Name
   common_currencyNameLowercase_generally, // currency
   common_currencyOfBook_generally, // Currency of the Book
   common_currencySingular, // Currency
   common_customersDisplay_generally, // customers
   common_customerSecondSingular, // Second Customer
   common_customerSingular, // Customer
   common_customersPlural_generally, // Customers
   common_databaseToWorkWith_generally, // Database to Work With
   common_dataInformation_generally, // Data Information
   common_daysOverdue_generally, // Days Overdue
   common_decreased, // Decreased
   common_decreasesLowercase, // Decreases
   common_default_book_generally, // Default Book
   common_default_bookSecond_generally, // Default Second Book
   common_default_cashTxType_generally, // Default Cash Transaction Type
   common_default_customer_generally, // Default Customer
   common_default_customerSecond_generally, // Default Second Customer
   common_default_invoicePaymentType_generally, // Default Payment Type
   common_default_invoiceType_generally, // Default Invoice Type
   common_default_measureUnitOrdintalForSkuProduct_generally, // Default First Ordinal
   common_default_warehouse_generally, // Default Warehouse
   common_default_warehouseSecond_generally, // Default Warehouse Second
   common_deleteActionCompletedSuccessfully, // Delete Action Completed, Successfully!
   common_discount_discountDefinitionCardTitle, // Discount
   common_discount_general, // Discount
   common_discount_plusMinusPercentage, // Discount (+ or -)...
   common_discountAmountInMoney, // Discount Amount in Money
   common_document_infoOnemli, // Document
   common_document_type, // Document Type
   common_doNotUsePingWhenConnectiong, // Do Not Use Ping (some VPNs block this feature)
   common_draft_cashtx_generally, // Draft Cash Transaction
   common_draft_invoice_generally, // Draft Invoice, Sales Order
   common_email_generally, // Email
   common_employeeSingular, // Employee
   common_emptyProject_generally, // Empty Project
   common_endDate, // End Date
   common_envelope_generally, // enTorrizoWriting(Envelope) : Envelope
   common_error_allTypesShouldBeSame, // All types should be same!
   common_error_barcodeFormatIsInvalid, // Barcode format is invalid!
   /// <summary>
   /// The two placeholders fill different slots: {0} is the subject and {1} is the forbidden value.
   /// </summary>
   common_error_canNotBe, // {0} can not be {1}
   common_error_couldNotCalculateMoneyInBooks, // Could not calculate money in books!
   common_error_couldNotReadFromDb, // Failed to read from db!
   common_error_couldNotWriteInfoOnemliToDb, // Could not write Info Onemli to Db
   common_error_currentVersionOfTheAppHasNoDeleteLogic, // Current version of the app has no logic for deleting objects, please check for update!
   common_error_deleteActionFailed, // Could not Delete the Object!
   common_error_doSpecifyAtLeastOneSkuProduct, // Do specify at least one Sku Product
   common_error_errorOccurredDuringSessionCheck, // Error occurred during session check, if you do not wish to see this check again; you may go to book: "User's Permissions/... other/do not continuously check if this user has logged in from somewhere else" and tick that tick box
   common_error_failedToCalculate, // Failed to calculate
   common_error_failedToReadPermissions, // Failed to Read Permissions
   common_error_failedToSaveTheInvoice, // Failed to Save the Invoice!
   common_error_failedToSaveToFile, // Failed to save to a File!
   common_error_fileContentCouldNotBeRead, // File Content could not be Read!
   common_error_licenseKeyIsNotFoundKeyIsMandatoryForThisOperation, // License Key is not found; Key is mandatory for this operation!
   common_error_noCrudOnServerInDraftModeOfTheApp, // No crud would be done on the server because the app is in Draft Mode!, If you want to save these transactions on the server, please choose "draft --> server" replication option
   common_error_noCrudOnServerInOfflineModeOfTheApp, // App is in Offline Mode, No crud was done on the Server!
   common_error_noDataForCrud_adding, // There is no data for new item saving; Please enter data before trying to add a new item!
   common_error_notCrudWhenPreviewing, // No object creation/edit/delete operations are allowed in the preview mode!
   common_error_notFoundInDatabase, // Not Found in the Main Database!
   common_error_notFoundInLocalDatabase, // Error: not found in the local database
   common_error_nothingToSave, // Nothing to Save!
   common_error_nothingToSaveToFile, // Nothing to Save to File!
   common_error_nothingToShow, // Nothing to Show!
   common_error_onlyAdministratorTerminalCanModifyAdministratorTerminal, // User of type Administrator Terminal can only be modified, only by a user of type Administrator Terminal
   common_error_onlyUserOfTypeAdminCanDoThis, // Only a User of Type Admin can do this!
   common_error_onlyUsersOfTypeAdminCanGiveGrantThisPermission, // Only Users of Type Admin Can Give Grant This Permission
   common_error_passwordsDoNotMatch, // Passwords do not match, please retry
   common_error_pleaseFirstSelect, // Please first select {0}
   common_error_provideReasonWhyTransactionIsBeingMarkedAsInvalid, // Please provide the reason for marking the transaction as invalid and save it please!
   common_error_roundingShouldBeBetween0and99, // Rounding should be between 0 and 99
   common_error_serverDbAndLocalDbDocumentCountsDoNotMatch, // Server and local databases document counts do not match, please update the cache and try again
   common_error_shouldBeNumberLowercase, // should be a number
   common_error_shouldBeValidIPv4Format, // should be valid IPv4 format
   common_error_thereWasAnError, // There was an Error!
   common_error_thisIsNotAnumber, // This is not a number
   common_error_thisIsNotARuntimeMode, // This is not a valid RuntimeMode!
   common_error_thisReportCanNotBeSavedToExcelFile, // This report can not be saved to an Excel file!
   common_error_thisUserSeemsToHaveLoggedFromSomewhereElse, // This user seems to have logged-in from somewhere else!
   common_error_usersOfTypeAdminCantHaveBlankPassword, // Users of type ADMIN can not have a blank password!
   common_error_waitLittleAsAppIsBusyForCrudNow, // Please wait a little, as the app is busy for crud now!
   common_error_wrongPassword, // Wrong Password!
   common_error_youAreNotAllowedToWorkWithThisCustomer, // You are not allowed to work with this customer!
   common_error_youAreNotAllowedToWorkWithThisSku, // You are not allowed to work with this Sku!
   common_errorsPlural_generally, // Errors
   common_eventSingular, // Event
   common_example_generally, // For example
   common_exchangeRatesPlural_generally, // Exchange Rates
   common_explanation_generally, // Explanation
   common_export_generally, // Export
   common_fax_generally, // Fax
   common_filename_generally, // File
   common_filetypes_excel, // EXCEL
   common_filetypes_excel2007, // EXCEL 2007
   common_filetypes_fonts, // Fonts
   common_filetypes_html, // HTML
   common_filetypes_images, // Images
   common_filetypes_json, // Javascript Object Notation (JSON)
   common_filetypes_kml, // KML (aka Google Earth)
   common_filetypes_pdf, // PDF
   common_filetypes_svg, // Scalable Vector Graphics (SVG)
   common_filetypes_xml, // eXtensible Markup Language (XML)
   common_filetypes_xps, // Open XML Paper Specification (XPS)
   common_filetypes_zip, // ZIP Archive
   common_flow_generally, // Flow
   common_freeGratis, // Free of charge
   common_frequentlyUsedSkuProducts_generally, // Frequently Used Items
   common_fromBook_generally, // From Book
   common_fromCurrency_generally, // From Currency
   common_fromCustomer_generally, // From Customer
   common_fromExcelFile, // From Excel File
   common_full_generally, // Full
   common_generalPermissions_generally, // General Permissions
   common_global_generally, // Global
   common_group_generally, // Group
   common_groupByBook_generally, // Book
   common_groupByCustomer_generally, // Customer
   common_groupByInvoice_generally, // Invoice
   common_groupByLineItemPrice_generally, // Row Price
   common_groupBySkuProduct_generally, // Sku
   common_groupInvoice_generally, // Group Invoice
   common_happyBirthdayToYou_generally, // Happy Birthday to You...
   common_happyBirthdayWithYourUpcomingBirthdayToYou, // Happy Birthday to You, For {0}
   common_ifTheConditionsAre_generally, // If the conditions are...
   common_import_generally, // Import
   common_importjob_importComplete, // Import Complete!
   common_importjob_importFailed, // Import Failed
   common_importjob_importIsBeingDone, // Import is being done
   common_increased, // Increased
   common_increasesLowercase, // Increases
   common_independentCashTx_generally, // Independent Transaction
   common_invalidOnes_generally, // Invalid Ones
   common_invoiceExcelTemplates_generally, // Templates
   common_invoicePaymentTypeTitle, // Payment Type
   common_invoiceSingular_generally, // Invoice
   common_invoiceSingular_inboundDirection, // Inbound Invoice
   common_invoiceSingular_invalidOne, // Invalid Invoice
   common_invoiceSingular_outboundDirection, // Outbound Invoice
   common_invoiceSingular_saleType, // Sale Invoice
   common_invoicesPlural_generally, // Invoices
   common_invoicesPlural_invalidOnes, // Invalid Invoices
   common_invoiceToBeExportedToExcel_generally, // the invoice to be exported to excel
   common_invoiceTypeTitle, // Type of Invoice
   common_isAnEmployeeQst, // Is this an Employee?
   common_itIsExpectedThat_generally, // It is expected that
   common_jobTitleOfEmployee, // Job Title of the Employee
   common_jobWasCompleted, // Job was Completed
   common_keyboardShortcuts_generally, // Keyboard Shortcuts
   common_label_admin, // Admin
   common_label_codeOf, // Code of...
   common_label_commands, // Commands
   common_label_fileAttachmentForTransactions, // File Attachment (For Transactions)
   common_label_httpBindAddress, // Host/IP Address or Domain Name
   common_label_password, // Password
   common_label_portNumber, // Port Number
   common_label_URL, // URL
   common_lastEvent_generally, // Last Event
   common_localTransactionsInOfflineMode, // Local Transactions in Offline Mode
   common_locationOfItemInWarehouse_generally, // Location of Item in the Warehouse
   common_logoForTheReceiptPrinter_generally, // Logo for the Receipt Printer
   common_mainBasicInformation_generally, // Main Basic Information
   common_mainCurrency_generally, // Main Currency
   common_manually_generally, // Manually
   common_measureUnitOf, // Measure unit of
   common_measureUnitSingular, // Measure Unit
   common_money_generally, // Money
   common_monthlyWage, // Monthly Salary
   common_msg_draftCashTxWasSuccessfullyCreated, // Draft Cash Transaction was Successfully Created!
   common_msg_nowSavingToFile, // Saving to {0} file, please wait...
   common_msg_numberOfCustomersRead_generally, // {0} Customers are Successfully Read.
   common_msg_numberOfSkuProductsRead_generally, // {0} Sku Products are Successfully Read.
   common_msg_objectWasSentSuccessfully, // Object was sent successfully to {0}!
   common_msg_stockRemainderIsZeroEverywhere, // Stock remainder is zero everywhere
   common_msg_successfullySavedToFile, // Successfully Saved to File!
   common_nameof_generally, // Name of
   common_nameOfMeasureUnit, // Name of Measure Unit
   common_nameOfProhibitedObjectMaskHideInUI, // Will hide: '{0}' that may be referenced in existing Transactions and Documents
   common_nameOfPromo_generally, // Name of Promo
   common_nameOfSkuProduct_generally, // Name of Product
   common_nameOfTemplate_generally, // Name of Template
   common_nameOfTheOwner, // Name of the System Administrator
   common_nameOfUser_generally, // Name of User
   common_newPassword, // New Password
   common_newRepeatedPassword_generally, // New/Repeated Password
   common_noOneCounteragent, // No one/Counterparty
   common_noProhibitedItem_generally, // no prohibited item
   common_note_noOutboundProductFlowTransaction, // 000, no outbound product flow transaction
   common_noteFor_mergedInvoice, // --- merged invoice
   common_noteForMarkingAsInvalid_generally, // Reason for Marking as Invalid
   common_noteOfTheInvoice, // Note of the Invoice
   common_noteSingular_generally, // Note
   common_notesPlural_generally, // Notes
   common_nowCalculatingStockRemainder, // Now Calculating Stock Remainder ...
   common_nowQueryingInternetTime, // Now querying Internet time ... please wait
   common_nowReadingDataFromDb, // Now Reading Data from the Db... Please wait!
   common_nowReadingDataFromFile, // Now Reading Data from {0} file, please wait...
   common_nowReadingDraftsFromDb, // Now Reading Drafts from the Db... Please wait!
   common_nowReadingTransactionsFromDb, // Now Reading Transactions from the Db... Please wait!
   common_nowTime_generally, // Now
   common_numberOfDecimalPlaces, // Number of Decimal Places
   common_numberOfInvoiceCopiesToBePrinted_generally, // Number of Invoice Copies to be Printed
   common_ofTheseCustomers_generally, // of these customers
   common_ofThisComputer_generally, // of this computer
   common_onlyOnesSentByMe, // Only Ones Sent By Me
   common_operationalExpense_generally, // Operational Expense
   common_option_showOnlyInvalidStatusOnes, // Show Only Invalid Status Ones
   common_orderToPrepareSkuSingular, // Sale Order to Prepare
   common_ordinaryNormal_generally, // Ordinary
   common_passwordWasSuccessfullyUpdated, // Password was Successfully Updated!
   common_paymentOfTheInvoice_generally, // Payment of Invoice
   common_paymentSchedule_generally, // Installment Payment Plan
   common_percent_generally, // Percentage
   common_percent_lowercase, // percent
   common_percentageSum_generally, // Percentage (Sum)
   common_permissions_book, // Book
   common_permissions_counteragent, // Counteragent
   common_permissions_generally, // Permissions
   common_permissions_skuProduct, // Sku Product
   common_permissions_warehouse, // Warehouse
   common_phone_generally, // Phone
   common_phoneMobile_generally, // Mobile Phone
   common_pleaseEnterYourPassword_generally, // Please Enter your password
   common_pleaseWaitLoadingOfItemsIsBeingDone, // Please Wait... Loading of Items is Being Done
   common_pleaseWaitProcessingIsDone, // Please Wait... Processing is Being Done
   common_price_discounted_generally, // Discounted Price
   common_price_medianUnitPrice, // Median Unit Price
   common_price_sale_generally, // Sale Price
   common_price_unitPriceTogether, // Unit Price
   common_priceDifference_generally, // Price Difference
   common_priceLabel_generally, // Price Tag
   common_priceList_generally, // Price List
   common_printerSingular, // Printer
   common_printersOfTheUser_generally, // Printers of the User
   common_printJobHasStarted, // Print Job has started
   common_printSettings_generally, // Print Settings
   common_priority_generally, // Priority
   common_productFlowSingular, // Product Flow
   common_productFlowsPlural, // Product Flows
   common_project_generally, // Project
   common_promoSingular, // Promo
   common_propertiesOfTheCounteragent, // Properties of the Counteragent
   common_propertySpecialCode_1, // SpecialTag 1
   common_propertySpecialCode_2, // SpecialTag 2
   common_propertySpecialCode_3, // SpecialTag 3
   common_propertySpecialCode_4, // Special Tag 4
   common_propertySpecialCode_5, // Special Tag 5
   common_propertySpecialCodesPlural_generally, // Special Tags
   common_qst_changeHistoryForWhichConversionRate, // On which exchange rate's change history
   common_qst_createAutomatically, // Should we create one automatically?
   common_qst_createMissingBooksAutomatically, // Create Missing Books Automatically?
   common_qst_debtFromWhat, // enTorrizoWriting(Debt From What) :   Debt From What
   common_qst_endsWithThis, // enTorrizoWriting(Query about Ends With What) : Ends with this?
   common_qst_groupByWhat, // Group By What
   common_qst_howManyOfTheMainMeasuresAdditionalMeasureContains, // How many of the main measures does the additional measure contain?
   common_qst_howToPrint, // How to Print?
   common_qst_measuresOfSkuProducts, // Measures of Sku Products
   common_qst_saveNewThisTransaction, // Save New This Transaction?
   common_qst_saveToExcelFile, // Save to Excel File
   common_qst_startsWithThis, // enTorrizoWriting(Query about Starts with What) : Starts with this?
   common_qst_topHowMany, // enTorrizoWriting(Query about How many?) : To how many?
   common_qst_whatToPrint, // What to Print?
   common_qst_whatToShow, // What to Show?
   common_qst_whichSalesCheaperPricier, // Which ones are cheaper/more expensive?
   common_qst_whyTransactionIsBeingMarkedAsInvalid, // Why the transaction is being marked as invalid?
   common_qstContinueAnyway, // Continue anyway?
   common_qstFromWhereCanLogIntoApp, // From where can be logged into the application
   common_qstIsVoidedTransactionTitle, // Is this transaction voided transaction?
   common_qstWhatIsThis, // What is this?
   common_qstWhatToBeDone, // Do you want to continue?
   common_qstWhichOnes_generally, // Which ones?
   common_qtyOfProductInStock_generally, // Quantity of Product in Stock
   common_quantity_generally, // Qty
   common_quarterOfYear, // Quarter of the Year
   common_receiptPrinter_generally, // Receipt Printer
   common_receiptSettings_generally, // Receipt Settings
   common_receiptSingular, // Receipt
   common_receivedSum_generally, // Received Sum
   common_region_generally, // Region
   common_releaseDate, // Release Date
   common_remainderInWarehouseAfterTransaction, // Remainder in the warehouse once the transaction is complete
   common_report_generally, // Report
   common_reportsPlural_general, // Reports
   common_result_generally, // Result
   common_resultSecond, // Second Result
   common_returnedSales_generally, // Return
   common_returnsWithoutSales_generally, // Return Without Sale
   common_row_generally, // Row
   common_rowCount_generally, // Number of Rows
   common_rowNumber_generally, // Line
   common_rowNumber_title, // Line Number
   common_sales_generally, // Sale
   common_sellerSingular, // Seller
   common_sellersPlural, // Sellers
   common_separateInvoices_generally, // Separate Invoices
   common_sequenceNumber_generally, // Sequence Number
   common_sequenceOrOrdinalNumberOf_generally, // Sequence or ordinal number of
   common_shortly_generally, // Shortly
   common_shouldBeInMainMeasureUnit, // should be in the main measure unit
   common_showOnlyTheseBooks, // Show only these books
   common_singleMessage_generally, // Message
   common_sizeOfSingleItem_generally, // Size of Single Item
   common_skuExtenderSingular, // Additional Property List
   common_skuProductSingular, // Sku Product
   common_skuProductsPlural, // Sku Products
   common_sortOrder_generally, // Sort Order
   common_specifyReasonForMarkingAsInvalid_generally, // Explain the reason for marking as invalid
   common_subtype, // Subtype
   common_suffix, // Suffix
   common_sum, // Sum
   common_summedView_generally, // Summed View
   common_suspiciousTransactions_generally, // Suspicious Transactions
   common_template_alreadyHasThisAmountOfDebt, // Customer has already got {0} debt
   common_template_debtLimitForThisCustomerIsThis, // Debt limit for this customer is {0}
   common_template_error_canNotBeBlank, // {0} can not be blank!
   common_template_error_doesNotExistInDb, // {0} does not exist in the db.
   common_template_error_minimumRequiredAppVersionIs, // Minimum Required App Version is: {0}
   common_template_error_priceShouldBeThis, // Price should be {0}
   common_template_error_tooFrequentWaitLittleSecondsBeforeRetry, // Too frequent: wait {0} seconds before retry
   common_template_error_youHaveNoPermissionForAnyOf, // You don't have permission for any of the {0} !
   common_template_error_youHaveNoPermissionForThis, // You don't have permission for this {0} !
   common_template_errorThereIsObjectThatWasUsedInInvoiceOrCashtxButIsNowMissing, // Warning: There is a {0} with Code: {1} that was used in an Invoice/Cashtx but is now missing!
   common_template_howManyTimes, // {0} times
   common_template_internetTimeQuery_deviceTimeNowShouldBe, // device time now should be {0}
   common_template_internetTimeQuery_internetTimeNowIs, // Internet time now is: {0}
   common_template_permissionsFor, // {0} Permissions
   common_template_pleaseSpecify, // Please specify a {0}
   common_template_shouldBe0orGreater, // {0} should be 0 or greater
   common_template_shouldBeGreaterThan0, // {0} value should be be greater than 0
   common_template_thereAreThisNumberOfTransactions, // There are {0} transactions
   common_template_thereIsObjectForbiddenToYou, // There is {0} forbidden to you!
   common_template_thisAndThatShouldNotBeSame, // {0} and {1} should not be same!
   common_templateOfSthSingular, // Template
   /// <summary>
   /// This key sits out of alphabetical order. Moving it into place would change its value and
   /// every value after it.
   /// </summary>
   common_thereAreChangesAlertPleaseSeeChangelog, // ALERT: There are changes, please see the Change Log of the Application
   common_theseCustomersWereModified_generally, // These {0} Customers Were Modified following Changes:
   common_theseInvoices_generally, // These Invoices
   common_theseSkuProductsWereModified_generally, // These {0} Products/Sku's Were Modified following Changes:
   common_thisEnvelope, // this envelope
   common_time_generally, // Time
   common_toBook_generally, // To Book
   common_toCurrency_generally, // To Currency
   common_toCustomer_generally, // To Customer
   common_top10_generally, // Top 10
   common_totalCredit_generally, // Total Credit
   common_totalDebt_generally, // Total Debt
   common_totalDiscountSumInMoney, // Total Discount Sum in Money
   common_totalMoneyInWordsWriting, // Total Price in Money
   common_totalOfAllowedOnes, // Total of the Allowed Ones
   common_totalOfThisBook_generally, // Total of this book
   common_totalOverdue_generally, // Total Overdue
   common_totalQty_generally, // Total Quantity
   common_touchDisplay_generally, // Touch Display
   common_toWarehouse_generally, // To Warehouse
   common_toZipArchive, // To Zip Archive
   common_transferWithThisDate_generally, // Transfer with this Date
   common_trueSales_saleReturnDiff_generally, // True Sales: Sales - Returns
   common_tuckedaway_cashtx_generally, // Tucked away Cashtx
   common_tuckedaway_invoice_generally, // Tucked away Invoice
   common_type_generally, // Type
   common_typeOfSkuProduct_generally, // Type of Product
   common_username, // Username
   common_userSingular, // User
   common_version, // Version
   common_warehouse_1, // Warehouse (In-Bond)
   common_warehouse_2, // Warehouse (In Bond 2)
   common_warehouse_inBound, // Warehouse (In-Bond)
   common_warehouse_outBound, // Warehouse (Outbound)
   common_warehouse_promotional, // Warehouse (Promotional)
   common_warehouseName_generally, // Warehouse Name
   common_warehouseSingular, // Warehouse
   common_warehousesPlural, // Warehouses
   common_wasProcessed, // was Processed
   common_wasSentByUser, // Was Sent by User
   common_wasSentToWhomUser, // Was Sent to Which Staff
   common_website, // Website
   common_weight_generally, // Weight
   common_weight_totalWeight, // Total Weight
   common_whenExportingToExcelFile, // When Exporting to Excel File
   common_withoutDiscountLowercase, // without discount
   common_worthInMoney, // Worth (in money)
   common_yesno_no, // No
   common_yesno_yes, // Yes
   common_zoomLevel_generally, // Zoom Level
   /// <summary>
   /// This key is placed after the other "common_" keys rather than in alphabetical order. It must
   /// stay in place so that later values do not shift.
   /// </summary>
   common_settings_generally, // Settings
   conditionType_anyOf, // enTorrizoWriting(Condition Type) : Any of...
   conditionType_ifEquals, // if equals
   conditionType_ifNotEquals, // if does not equal
   conditionType_ifNotOneOf, // if non of
   conditionType_ifOneOf, // if one of
   connectionString_action_clearLocalDbContents, // Clear the Local Db Contents ... 
   connectionString_action_deleteConnectionString, // Delete Connection String
   connectionString_action_editConnectionString, // Edit Connection String
   connectionString_action_forceMakeDbIntoV114db, // force make db into v114 db
   connectionString_action_importFromBackup, // import from backup (restore from backup)
   connectionString_action_newConnectionString, // New Connection String
   connectionString_action_showSampleDocsForCouchDbReplicator, // See "Replicator Doc" Settings
   connectionString_error_draftModeOfTheAppCanOnlyConnectToCouchDbServer, // Draft Mode of the App can only connect to CouchDB Server!
   connectionString_msg_forceMakeDbIntoV114dbHasSuccessfullyCompleted, // force make db into v114 db has successfully completed
   connectionString_msg_importFromBackupWasSuccessfullyCompleted, // restore from backup has successfully completed
   connectionString_msg_localDbWasCleared, // Local Db Was Cleared!
   connectionString_ui_error_failedToLogIn, // Failed to Log in!
   connectionString_ui_error_thereHasToBeAtLeastThisSecondsBeforeLoginAttemptRepeat, // There has to be at least 10 seconds passed between login attempts, wait a little. If the same window is still open, try resetting the device date of today for a possible fix
   connectionStringEditor_ui_failedToDeleteTheConnectionString, // Failed to Delete the Connection String
   connectionStringEditor_ui_failedToSaveTheConnectionString, // Failed to Save the Connection String
   connectionStringEditor_ui_qst_deleteThisConnectionString, // Delete This Connection String?
   connectionStringEditor_ui_title_generally, // Connection Strings
   connectionStringEditor_ui_twoDatabasesCanNotHaveSimilarNames, // Two databases can not have similar names
   couchdb_couchdbRejectedThisUserAndPassword, // CouchDB has rejected this username and password!
   couchdb_couldNotConnectToTheServer, // Could not connect to the server!
   couchdb_databaseNamingRulesAreThese, // Database naming rules: Name must begin with a lowercase letter (a-z), and lowercase characters (a-z) and any of: ('$', '_', '(', ')', '+', '-', '/') are allowed. Must run Add Specia Tags again after title change, otherwise you may have issues connecting to database
   couchdb_errorWhileConnectingToTheServer, // Error while connecting to the server!
   couchdb_firstCreateUserAndPasswordOnTheServer, // First create a user and password on the server, then enter the correct username and password in the Connection String
   couchdb_noVersionInfoFound, // No version information was found
   couchdb_referecenceReplicatorDoc_fieldDbLocal_hint, // [We will leave this blank by default and let the application fill it in automatically]
   couchdb_referecenceReplicatorDoc_fieldDbLocal_title, // db:local
   couchdb_referecenceReplicatorDoc_fieldDbRemote_hint, // [This should resemble: http://x:y@z.com/repl_it]
   couchdb_referecenceReplicatorDoc_fieldDbRemote_title, // db:remote
   couchdb_referecenceReplicatorDoc_fieldIdPrefix, // _id prefix
   couchdb_referecenceReplicatorDoc_fieldPassword, // password
   couchdb_referecenceReplicatorDoc_fieldUser, // user
   couchdb_referecenceReplicatorDoc_fromLocalToRemote, // From local to remote: _id prefix = push_
   couchdb_referecenceReplicatorDoc_fromRemoteToLocal, // From remote to local: _id prefix = pull_
   couchdb_referecenceReplicatorDoc_remoteShouldStartWith, // remote should start with  http:// or https:// NOTE: In case of using a reverse proxy you must place on after the other the user/password and db name http://x:y@z.com/repl_01
   couchdb_referecenceReplicatorDoc_theseFieldsShouldntBeEmpty, // These fields should not be empty: db:local, db:remote, user, password, _id prefix
   couchdb_referecenceReplicatorDoc_title, // Reference Replicator Doc
   couchdb_serverConfig_directoryForDatabases, // Directory for databases
   couchdb_serverConfig_error_serversAuthorizationHasNotBeenSetUp, // The server's authorization has not been set up/configured!
   couchdb_serverConfig_failedToAutoConfigServer, // Failed to automatically configure the server
   couchdb_serverConfig_pleaseSetupUserAndPasswordAndConnectAgain, // Please set up user and password and connect again!
   couchdb_serverConfig_qst_shouldWeAutoConfig, // Should we automatically configure the server?
   couchdb_serverConfig_serverWasNotSetUpProperly, // The server's authorization has not been set up properly!
   couchdb_serversReplyCouldntBeParsedToJsonMaybeServerIsNoCouchDb, // The server's reply could not be parsed to json maybe server is not CouchDB or version is old and can not handle this request
   couchdb_thisIsNotCouchdbServer, // This is not a Couchdb Server!
   couchdb_timeQueryFromInternetHasFailed, // Remote time query has failed
   couchdb_versionFieldIsEmptyInTheServersReply, // Version field is empty in the server's reply
   counteragent_balance_noDebtOrCredit, // You have no debt or credit against this person.
   counteragent_balance_thisPersonsDebtToYou, // This person's debt to you.
   counteragent_balance_yourDebtToThisPerson, // Your debt to this person.
   counteragent_barcode_type_13digits_startswith0, // 13 Digits, starts with 0 (devam eden çarpma)
   counteragent_barcode_type_13digits_startswith2, // 13 Digits, starts with 2 (ölçüm temelli)
   counteragent_barcode_type_8digits_startswith0, // 8 Digits, starts with 0 (devam eden çarpma)
   counteragent_barcode_type_8digits_startswith2, // 8 Digits, starts with 2 (ölçüm temelli)
   counteragent_barcode_type_noBarcode, // No Barcode
   counteragent_barcode_type_title, // Barcode Type
   counteragent_youAreNotAllowedToModifyCounteragentName, // You are not allowed to modify name of a counterparty!
   creditdebt_credit, // Credit
   creditdebt_debt, // Debt
   crud_modified_byUser, // Modified by
   crud_modified_date, // Modified
   crud_modified_onDbId, // Modified on DbId
   crud_modified_onDevice, // Modified on
   crud_voided_byUser, // Marked Invalid by
   crud_voided_date, // Marked Invalid
   crud_voided_onDb, // Marked Invalid From
   crud_voided_onDevice, // Marked Invalid on
   customersBalance_balanceAfterTransaction, // Balance After Transaction
   customersBalance_currentBalance, // Current Balance
   customersBalance_dateBasedBalance, // Date Based Balance
   customersBalance_generally, // Balance
   customersBalance_resultingBalance, // Resulting Balance
   customersBalance_totalBalance, // Total Balance
   date_between_beginningDayBeforeYesterday, // The day before yesterday
   date_between_beginningStartOfLastMonth, // Beggining of the last month
   date_between_beginningStartOfLastWeek, // Beginning of last week
   date_between_beginningYesterday, // Since Yesterday
   date_between_day_dayBeforeYesterday, // Day before yesterday
   date_between_day_today, // Today
   date_between_day_tomorrow, // Tomorrow
   date_between_day_yesterday, // Yesterday
   date_between_lastMonth, // Last month
   date_between_lastWeek, // Last week
   date_between_lastYear, // Last year
   date_between_ofTheYear_half1st, // First half of the year
   date_between_ofTheYear_half2nd, // Second half of the year
   date_between_thisMonth, // This month
   date_between_thisWeek, // This week
   date_between_thisYear, // This year
   date_dateOfEvent_generally, // Date of the Event
   date_dateOfReport_generally, // Date of the Report
   date_datesPlural_generally, // Dates
   date_daysPlural_generally, // Days
   date_error_fromShouldBeBeforeThanTo, // from should be before than to
   date_expiryDate_generally, // Expiry Date
   date_generally_day, // Day
   date_generally_hour, // Hour
   date_generally_month, // Month
   date_generally_week, // Week
   date_generally_year, // Year
   date_option_regardlessDate, // Regardless Date
   date_option_regardlessTimeHour, // Regardless Time/Hour
   date_startEnd_endDate, // End Date
   date_startEnd_startDate, // Start Date
   dateCreated, // Date Created
   datePeriodDivision_yearQuarterMonthWeek_generally, // Year/Quarter/Month/Week
   datePrinted, // Date Printed
   dateToCloseBy_period_months_18, // 18 months later
   dateToCloseBy_period_months_one, // 1 month later
   dateToCloseBy_period_months_six, // 6 months later
   dateToCloseBy_period_months_three, // 3 months later
   dateToCloseBy_period_months_two, // 2 months later
   dateToCloseBy_period_weeks_one, // 1 week later
   dateToCloseBy_period_weeks_three, // 3 weeks later
   dateToCloseBy_period_weeks_two, // 2 weeks later
   dateToCloseBy_period_years_fullOne, // 1 year later
   dateToCloseBy_period_years_fullTwo, // 2 years later
   defaultMainCurrency_centName, // cent
   defaultMainCurrency_ownName, // dollar
   difference_generally, // Difference
   difference_total_generally, // Total Difference
   difference_total_inMoney, // Total Difference in Money
   document_thisFieldIsMissingFromDocument, // This field is missing from document: {0}, rowID: {1}
   draftTx_autoSendToUser_qst_sendToWhom, // Send to Whom?
   draftTx_autoSendToUser_thisConditionIsActive, // This Condition is Active
   draftTx_autoSendToUser_titleConditionsForDraftSendToWhom, // Conditions (for Drafts to be Sent to Whom)
   each_single_one, // Each
   envelope_cashTx_amountHasToBeGreaterThanZero, // enTorrizoWriting(Sum can not be 0 or negative) : Amount has to be greater than 0
   envelope_cashTx_amountThatTopsUpSecondBookCanNotBeNegative, // Amount that tops up second book can not be negative
   envelope_cashTx_amountThatTopsUpSecondBookHasToBeGreaterThanZero, // enTorrizoWriting(Second amount can not be 0 or negative) : Amount that tops up second book has to be greater than 0 when first and second books are not same
   envelope_cashTx_customersWithDebtLimitOverflowCanNotReceivePayments, // Customer has exceeded their debt limit and can not pay
   envelope_cashTx_dateIsNotInPermittedDateRange, // enTorrizoWriting(Date is not in permitted range) : {0} has to be between {1} and {2}
   envelope_cashTx_eachCustomerCanOnlyHaveSingleInitialBalanceTxPerBook, // Each customer can only have single initial balance tx per book
   envelope_cashTx_exchangeRateHasToBeGreaterThanZero, // Exchange rate has to be greater than 0
   envelope_cashTx_firstAndSecondBooksCanNotBeSame, // First and second books can not be same!
   envelope_cashTx_noteForOperationalExpense, // Money transfered to cashier as operational expense
   envelope_cashTx_notEnoughMoneyInBookForTx, // Not enough money in book {0} for outbound payment [{1}]
   envelope_cashTx_onlyInvoicesWithDateToCloseByCanBeReferencedWhenPaymentReceived, // enTorrizoWriting(Only invoices with date to close by can be referenced while payment received) : Only the invoices of the person who we receive the payment from, on the same book, with last date to close by can be selected to reference
   envelope_cashTx_operationalExpenseCanNotBeNegative, // Amount of the operational expense can not be negative
   envelope_cashTx_txHasAlreadyBeenVoided, // Transaction has already been voided!
   envelope_cashTx_whenFirstAndSecondBooksAreSameFirstAndSecondCustomersCanNotBeSame, // When first and second books are same, first and second customers can not be same!
   envelope_cashTx_youHaveNoPermissionForOperationalExpense, // You have no permission for operational expense!
   envelope_cashTx_youHaveNoPermissionToVoidTx, // You have no permission to void the transaction!
   envelope_error_allShouldBeSameInInvoice_book, // All lines should be same in an invoice: book
   envelope_error_allShouldBeSameInInvoice_invoiceType, // All lines should be same in an invoice: type of the invoice
   envelope_error_allShouldBeSameInInvoice_paymentType, // All lines should be same in an invoice: payment type
   envelope_error_allShouldBeSameInInvoice_warehouseFirst, // All lines should be same in an invoice: first warehouse
   envelope_error_allShouldBeSameInInvoice_warehouseSecond, // enTorrizoWriting(For this operation ≪somethingSame≫ can not be changed/added/deleted in an Invoice) : All lines should be same in an invoice: second warehouse
   envelope_error_autoPromosDoNotMatchCalculatedOnes, // Your input of Promo Skus do not match the automatically calculated ones!
   envelope_error_dateOfTheInvoiceIsNotInPermittedDateRange, // Date of the Invoice Is Not In Permitted Date Range
   envelope_error_datesOfInstallmentsForPaymentScheduleOfInvoiceShouldBeAfterInvoiceDateAndUpToLastDateToCloseBy, // Dates of installments for payment schedule of invoice should be after invoice date and up to last date to close by!
   envelope_error_dateToCloseByIsOnlyForSaleInvoice, // enTorrizoWriting(Date to close by is present) : Date to Close By Is Only for Sale Invoice!
   envelope_error_dateToCloseByOfInvoiceHasToBeAtLeastOneDayLaterThanInvoicesOwnDate, // Date to close by of the invoice has to be at least on day later than invoice's own date
   envelope_error_dateToCloseByOfInvoiceShouldBeAfterItsOwnDate, // Date to close by of the invoice should be after its own date!
   envelope_error_envelopeCanContainOnlySingleIndependentCashTx, // Envelope can contain only single independent cash transaction
   envelope_error_envelopeCanContainOnlySingleOperationalExpenseCashTx, // Envelope can contain only single operational expense cash transaction
   envelope_error_envelopeIsNowEmptyItHasToContainAtLeastOneInvoiceOrOneCashTx, // Envelope is now empty, it has to contain at least one invoice or one cash transaction
   envelope_error_expiryDateOfLineItemHasToBeAfterOwnDateOfInvoice, // Expiry date of line item has to be after own date of invoice!
   envelope_error_independentInvoiceAndIndependentCashTxCanNotBeInSameEnvelope, // Independent invoice and independent cash transaction can't be in same envelope
   envelope_error_insufficientStockInThisWarehouseForInvoice, // Insufficient stock of {0} in warehouse {1} for Invoice: {2}!
   envelope_error_invoiceCanNotContainOnlyPromoLineItems, // Invoice can not contain only promo line items
   envelope_error_invoiceCanOnlyHaveSkusWithOrdinaryType, // Invoice can only have lines with ordinary type SKU
   envelope_error_invoiceHasAlreadyBeenVoided, // Invoice has already been voided!
   envelope_error_invoiceTotalCanNotBeNegative, // Invoice total is negative
   envelope_error_invoiceWithDateToCloseByAndItsPaymentHasToHaveSame_book, // Invoice with date to close by and its payment has to have same (<<book>>)!
   envelope_error_invoiceWithDateToCloseByAndItsPaymentHasToHaveSame_customer, // Invoice with date to close by and its payment has to have same (<<customer>>)!
   envelope_error_invoiceWithDateToCloseByCanNotBeVoidedIfItHasValidPaymentTx, // Invoice with date to close by can not be voided if it has valid payment tx!
   envelope_error_invoiceWithZeroTotalSumCanNotHavePartialOrFullPayment, // Invoice with zero total sum can not have partial/full payment!
   envelope_error_lineItemPriceCanNotBeNegative, // Line item price can not be negative
   envelope_error_lineItemQtyCanNotBeNegative, // Line item qty can not be negative - qty:{0}, {1}
   envelope_error_manualPromoIsNotAllowedForThisTypeOfInvoice, // Manual promo is not allowed for this type of invoice
   envelope_error_noInvoiceWithLastDateToCloseByWasFoundForThisPayment, // No invoice with last date to close by was found for this payment
   envelope_error_noSubtypeFoundForThisType, // No subtype found for this type!
   envelope_error_onlySaleInvoicesWithThisPaymentTypesCanHaveLastDateToCloseBy, // Only sale invoices with this payment types can have last date to close by
   envelope_error_paymentOfInvoiceWithDateToCloseByCanNotHaveOperationalExpense, // Payment of invoice with date to close by can not have operational expense
   envelope_error_promoSkusHaveToMarkedAsSuchInTheirDefinitionCards, // Promo SKUs have to marked as such in their definition cards:{0}
   envelope_error_promoWarehouseCanBeUsedExplicitlyOnlyInWarehouseToWarehouseTransferInvoiceType, // Promo warehouse can be used explicitly only Warehouse to Warehouse Transfer invoice type
   envelope_error_receivedAmountCanNotBeMoreThan1000timesGreaterThanInvoiceTotal, // Received amount can not be more than 1000 times greater than invoice total
   envelope_error_reviseLockGlobalIsLockedForThisDate_noTxAllowed, // Global is locked for this date
   envelope_error_reviseLockOfCustomerIsLockedForThisDate_noTxAllowed, // Account is locked for this date");
   envelope_error_someOfTheSkuProductsInInvoiceAreProhibitedForThisUser, // Some of the SKUs in invoice are prohibited for this user
   envelope_error_someOfTheSkusInInvoiceAreForbiddenForThisWarehouse, // Some of the SKUs in invoice are forbidden for this warehouse
   envelope_error_subTypeCanBeMaxThisCharsInLength, // Subtype can be max. {0} chars long
   envelope_error_sumOfInstallmentsForPaymentScheduleOfInvoiceShouldBeEqualTo, // Sum of installments for payment schedule of invoice should be equal to {0}!
   envelope_error_thereAreCustomersWithNonActiveStatus, // There are {0} customers with non-active status
   envelope_error_thereAreForbiddenCustomersToYou, // There are customers forbidden to you
   envelope_error_thereAreForbiddenSkuProductsToYou, // There are SKUs forbidden to you
   /// <summary>
   /// The placeholder is written {00}. Composite formatting reads the leading zeros as index 0, so
   /// it takes the first argument like {0}.
   /// </summary>
   envelope_error_thereAreSkuProductsWithNonActiveStatus, // There are {00} sku's with non-active status"
   envelope_error_thisTypeOfInvoiceCanNotContainPromoItems, // This type of invoice can not contain promo line items
   envelope_error_thisUserIsNotAllowedToWorkWithThis_book, // This user is not allowed to work with this {0}!
   envelope_error_thisUserIsNotAllowedToWorkWithThis_cashTxType, // This user is not allowed to work with this {0}!
   envelope_error_timeoutMoreThanOneHourPassedBeforeStartAndEndOfTxSaving, // Timeout: more than 1 hour passed since 'start' and 'end' saving of the transaction/invoice, Pls try again!
   envelope_error_totalPaymentAmountOfInvoiceWithDateToCloseByCanNotBeGreaterThanTotalOfInvoiceItself, // Total payment amount of invoice with date to close by can not be greater than total of invoice itself!
   envelope_error_youAreNotAllowedToModifyExistingInvoiceAndSaveItAsNew, // You are not allowed to modify existing invoice and save it as new one
   envelope_error_youAreNotAllowedToPurchaseSkuByZeroPrice, // You are not allowed to purchase sku by 0 (zero) price!
   envelope_error_youAreNotAllowedToSellSkuByZeroPrice, // You are not allowed to sell sku by 0 (zero) price!
   envelope_error_youHaveNoPermissionToManuallyChangeDiscountForInvoice, // You have no permission to manually change discount for invoice
   envelope_error_youHaveNoPermissionToModifyExchangeRateOfMoney, // You have no permission to modify exchange rate of money!
   envelope_template_balanceOfCustomerInThisBookAfterTxWillBeThis, // Balance of the customer in this <<book>> after this transaction will be <<{0}.>>
   envelope_template_debtOfCustomerAfterTxWillBeThis, // Debt of the <<customer>> after this transaction will be <<{0}>>
   envelope_template_error_dateToCloseByOfInvoiceIsNotInAllowedRange, // Date to close by of the {0} is not in the allowed range
   error_1stRowOfColumnsInTheFileShouldBeLikeThis, // 1st row of columns in the file below, should be like this:
   error_allCustomersHasToBeSameInInvoicesToPrintMultipleMerged, // All customers has to be same in invoices to print multiple merged!
   error_cashTransactionCanNotBeMarkedAsInvalidFromHere, // Cash transaction can not be marked as invalid from here, please go to the Cash Transaction and do it from there!
   /// <summary>
   /// This member has no trailing English text, unlike its neighbours.
   /// </summary>
   error_changingSkuProductsMainMeasureIsNotAllowed,
   error_changingSkuProductsTypeIsNotAllowed, // Changing SKU's type is not allowed!
   error_documentCouldNotBeConvertedToJsonObject, // Document could not be converted to json object!
   error_duplicateCustomersExist_byName, // enTorrizoWriting(Duplicate1) : Duplicate customers exist (by name)
   error_duplicateSkuProductsExist_byName, // Duplicate SKU's exist (by name)
   error_failedToCreateBook, // Failed to Create Book
   error_failedToCreateCurrency, // Failed to create currency
   error_failedToCreateMeasureUnit, // Failed to create measure unit
   error_failedToDeleteTheLocalSqliteDb, // Failed to delete the local sqlite db file
   error_failedToReadDataFromFile, // Failed to read from file!
   error_failedToReadTheGroupInvoice, // Failed to read the group invoice!
   error_failedToRecognizeThisCustomer_byName, // Failed to recognize the {0} customer (by name)
   error_failedToRecognizeThisSkuProduct_byName, // Failed to recognize this SKU (by name)
   error_fileExtensionHasToStartWithPeriodAndShouldNotBeBlank, // File extension has to start with period (.) and should not be blank
   error_groupInvoiceCanNotBeMarkedAsInvalidFromHere, // Group invoice can not be marked as invalid from here!
   error_hasToBeUnique_bookCode, // enTorrizoWriting(Object value has should be unique) : Book Code has to be unique!
   error_hasToBeUnique_bookName, // Book Name has to be unique!
   error_hasToBeUnique_cashTxDate, // Date of cash transaction has to be unique!
   error_hasToBeUnique_companyDivisionName, // Company Division Name has to be unique!
   error_hasToBeUnique_counteragentCode, // Counteragent Code has to be unique!
   error_hasToBeUnique_currencyName, // Currency Name has to be unique!
   error_hasToBeUnique_fileName, // File Name has to be unique in the localdb connection string's list of template files
   error_hasToBeUnique_invoiceCode, // Invoice Code has to be unique!
   error_hasToBeUnique_invoiceDate, // Date of invoice has to be unique!
   error_hasToBeUnique_measureUnitName, // Measure Unit Name has to be unique!
   error_hasToBeUnique_priceLabelTemplateName, // Name of Price Label Template has to be unique!
   error_hasToBeUnique_promoName, // Name of Promo has to be unique!
   error_hasToBeUnique_skuProductCode, // SKU Code has to be unique!
   error_hasToBeUnique_skuProductName, // SKU Name has to be unique!
   error_hasToBeUnique_userInvoicePrefix, // User Invoice Code Prefix has to be unique!
   error_hasToBeUnique_userName, // User Name has to be unique!
   error_hasToBeUnique_warehouseName, // Warehouse Name has to be unique!
   error_listHasToBeEmptyBeforeReadingCustomersFromFile, // List has to be empty before reading customers from file
   error_listHasToBeEmptyBeforeReadingSkuProductsFromFile, // List has to be empty before reading sku products from file
   error_mainCurrencyCanOnlyBeEditedOnGlobalSettings, // Main currency can only be edited on Global Settings
   error_modifyAtLeastOneCustomersInfo, // Add at least one customer's information!
   error_modifyAtLeastOneSkuProductsInfo, // Add at least one SKU's information!
   error_newAndConfirmationPasswordsHasToMatch, // New password and confirmation do not match!
   error_noneShouldBeLessThanZero, // NONE can not be less than zero
   error_notImplementedYet, // Not Implemented Yet!
   error_noUserWithThisNameWasFound, // No user with this name was found!
   error_percentageHasToBeGreaterThanZeroAndLessThan_99_99, // Percentage has to be greater than 0 and less than 99.99
   error_percentageShouldBeGreaterThan0andLessThan_100_01, // Percentage should be greater than 0 and less than 100.01
   error_sameBarcodeShouldNoBeAssignedToMultipleSkuProducts, // enTorrizoWriting(Same barcode can not be assigned to multiple SKU codes) : Same barcode can not be assigned to multiple SKU codes
   error_someOfTheMandatoryDocsWereNotFoundInDbMaybeReplicatorJobHasNotFinishedYet, // Some of the mandatory documents were not found in db, maybe replicator job has not finished yet!
   error_someSkusHaveNoMainPurchasePrice, // Some SKU's have no main purchase price!
   error_someSkusHaveNoMainSalePrice, // Some SKU's have no main sale price!
   error_specifyAtLeastOneCondition, // Specify at least one condition!
   error_sumsShouldBeEqual, // Sums should be equal
   error_thereWereProblemsWhenReadingThisCustomers, // There were problems when reading these customers:{0}
   error_thereWereProblemsWhenReadingThisSkuProducts, // There were problems when reading these SKU's!
   error_thisPropertyFieldOfTheSkuProductWasNotRecognized, // This property field of the SKU was not recognized!;You may want to use "common settings / special tags" feature;
   error_toWhomToSendDraftWasNotSetUp, // To whom to send draft was not set up in the definition cards' conditions!
   error_veryStrange_bothIndependentInvoicesAndCashTxsExistInEnvelope, // bothZtxsVeZat
   error_veryStrange_bothIndependentInvoicesAndCashTxsNonExistentInEnvelope, // nZtxsVeZat!!
   error_veryStrange_gecerliKomutHedefiIsNull, // valid command target was null!
   error_veryStrange_onlyVoidedInvoicesAndCashTxs, // Only Voided Invoices and Cash Txs
   error_veryStrange_promoToparyIsNull, // !!! promoToplayici was null!
   error_veryStrange_unrecognized_neAraniyor, // !!! Unrecognized Ne_Araniyor [{0}]
   error_yearShouldBeBetween_this_and_that, // Year should be between {0} and {1}!
   error_youAreNotAllowedToChange_skuProducts_name, // You are not allowed to change Sku Product's name!
   error_youHaveNoPermissionForThisWarehouse, // You have no permission for this warehouse!
   error_youHaveNoPermissionToCreateInvoiceWithThisPaymentType, // You have no permission to create an invoice with this payment type!
   error_youHaveNoPermissionToCreateInvoiceWithThisType, // You have no permission to create an invoice with this type!
   error_youHaveNoPermissionToSeeMoneyBalanceOfBook, // You have no permission to see money balance of this book!
   error_youHaveNoPermissionToVoidCashTx, // You have no permission to void the cash Tx.
   error_youHaveNoPermissionToVoidInvoice, // You have no permission to void the Invoice.
   event_error_eventCanNotBeNull, // Event can not be null!
   event_error_eventTypeHasToBeSpecified, // Event type has to be specified
   event_qst_eventForWhat, // Event for?
   event_qst_whichEvent, // Which Event?
   event_type_crud_deleted, // Deleted
   event_type_crud_existingObjectWasUpdated, // Existing object was updated
   event_type_crud_newObjectWasSaved, // New object was saved
   event_type_crud_voided, // Voided
   event_type_imHereNowOnMap, // I am here now
   event_type_logged_in, // Logged in
   event_type_logged_out, // Logged out
   event_type_logInWasTriedWithIncorrectPassword, // Log In was tried with incorrect password
   event_type_reportWasCalculated, // Report was calculated
   event_type_sale_started, // Sale started
   event_type_sale_stopped, // Sale stopped
   event_type_session_wasClosed, // Session was closed
   event_type_session_wasOpened, // Session was opened
   excelImport_thereWereSomeErrorsWhenReadingDataFromTheExcelFile, // There were some errors when reading data from the Excel file
   exists_sth_no, // does not exist
   exists_sth_yes, // exists
   export_error_failedToReadInvoiceFromLocalDb, // Failed to read invoice {0} from the localDb
   export_errorFailedToExport, // enTorrizoWriting(Export Failed) : Failed to export!
   export_nowExporting, // Please wait, now exporting ...
   export_successfullyCompletedExporting, // Successfully completed exporting!
   externalReportsDbExport_apiVersionMistmatchWasDetected, // API version mistmatch was detected
   externalReportsDbExport_exportCanNotBeDoneIfThereIsForbiddenWarehouseBookCustomerSkuForThisUser, // Export can not be done if some warehouse/book/customer/sku is forbidden for this user!
   externalReportsDbExport_sourceAndTargetDbFingerprintsDoNotMatch, // Source and target db fingerprints do not match!
   file_failedToWriteToTemporaryFile, // Failed to write to a temporary file
   filterAndSort_compare_date_afterDate, // After Date
   filterAndSort_compare_date_beforeDate, // Before Date
   filterAndSort_compare_date_betweenDates, // Between Dates
   filterAndSort_compare_general_betweenValues, // Between These 2 Values
   filterAndSort_compare_general_greaterThan, // Greater Than
   filterAndSort_compare_general_lessThan, // Less Than
   filterAndSort_sort_date_ascending, // Ascending  (The Latest Last)
   filterAndSort_sort_date_descending, // Descending  (The Latest First)
   filterAndSort_sort_general_ascending, // Ascending (A-Z)
   filterAndSort_sort_general_descending, // Descending (Z-A)
   filterAndSort_sort_general_noSorting, // No Sorting
   /// <summary>
   /// The text of the format_date keys is a .NET date format pattern, not prose. dd, MM, yyyy, HH,
   /// mm and ss are format tokens, so a translation should change only the separators or the token
   /// order and never the letters themselves.
   /// </summary>
   format_date_long_dd_MM_yyyy_HH_mm_ss, // dd.MM.yyyy HH:mm:ss
   format_date_long_yyyy_MM_dd_HH_mm_ss, // yyyy-MM-dd HH:mm:ss
   format_date_monthNameAndLongYear, // MonthName YYYY
   /// <summary>
   /// MMMM stands for the full month name in the current culture; translating this letter sequence
   /// would break the pattern.
   /// </summary>
   format_date_onlyMonthName, // MMMM
   format_date_short_dd_MM_yyyy, // dd.MM.yyyy
   format_date_short_yyyy_MM_dd, // yyyy-MM-dd
   generic_addressBaseURL, // Address (base URL)
   generic_amount_amountCount, // Amount
   generic_amount_closed, // Amount Settled
   generic_amount_netAmount, // Net Amount
   generic_amount_remaining, // Amount Remaining
   generic_databaseName, // Database Name
   generic_days_leftOrOver, // Days Left/Overdue
   generic_deactivatedSuccessfully, // Deactivated successfully
   generic_doParseFromURLinClipboard, // Parse from URL in Clipboard
   generic_error_fileShouldNoBeLargerThanThisMB, // File should not be larger than 50 MB
   generic_error_noDataToCreateDraftCashTx, // There are no data to create draft cash transaction!
   generic_error_noDataToCreateDraftInvoice, // There are no data to create draft invoice!
   generic_error_noDataToSaveToExcelFile, // There are no data to save to an Excel file!
   generic_error_noDataToSendSms, // There are no data to send an SMS of!
   generic_error_noDataToSendToPrinter, // There are no data to send to printer!
   generic_error_noDataToSendWasSpecified, // There are no data to send was specified yet!
   generic_fileattachment, // File Attachment
   generic_IDofCustomer, // ID of Counterparty
   generic_label_ID_database, // ID on Database
   generic_label_ID_local, // ID on this Device
   generic_label_ID_synthetic, // Synthetic ID of this Hardisk/SSD/Computer
   generic_label_localDB, // Local Db
   generic_label_port, // Port
   generic_label_version, // Version
   generic_label_windowsDisk, // Windows Disk
   generic_monthlyExpectedPaymentTitle, // Monthly Expected Payment
   generic_pathTitleLowercase, // path
   generic_percentage_closed, // Percentage Settled (of Payments)
   generic_percentage_remaining, // Percentage Remaining (of Payments)
   generic_pleaseTryAgain, // Please try again!
   generic_processedThisNumberOutOfTotalNumber, // Processed: {0} / {1}
   generic_qst_whichCashTransactionTypes, // Which Cash Transaction Types?
   generic_qst_whichInvoiceTypes, // Which Invoice Types?
   generic_reading_cache, // nreading err43: Reading Cache...
   generic_reading_thisOutOfTotal_cloudversion, // Reading {0} (out of {1}) ...
   generic_reading_thisOutOfTotal_offlineversion, // Reading [{0}, {1}] ...
   generic_settingsTitleLowercase, // settings
   generic_totalQuantity, // Total Qty
   goodsInMoney_by_invoicePrice, // Invoice Price
   goodsInMoney_by_realinboundinvoicePrice, // Avg. Inbd. Invoice Price
   goodsInMoney_by_skuDefinitionMainBuyingPrice, // Main Purchase Price
   goodsInMoney_by_skuDefinitionMainSalePrice, // Main Sale Price
   goodsInMoney_by_skuDefinitionMinimumSalePrice, // Minimum Sale Price
   goodsInMoney_title, // Goods in Money
   gps_coordinateSingular, // GPS Coordinate
   gps_coordinatesPlural, // GPS Coordinates
   gps_date, // Date of the GPS Coordinates
   gps_distanceInMeters, // Distance in Meters
   gps_explain_customerDefinitionCardHasNoGpsCoordinates, // This customer`s definition card has no GPS coordinates!
   gps_explain_draftInvoiceHasNoGpsCoordinates, // Draft invoice has no GPS coordinates!
   gps_explain_outside100metersRange, // Current GPS location is outside 100 meters range
   gps_explain_within100metersRange, // Current GPS Location is within 100 meters range
   groupInvoice_byRegion_error_selectAtLeastGroupInvoiceOfCustomersOrSkuProductsForPrinting, // Select at least \"group invoice of customers\" or \"group invoice of sku products\" to print!
   groupInvoice_error_atLeast1CustomerAndAtLeast1LineItemIsRequired, // At least 1 customer and at least 1 line item is required!
   groupInvoice_error_partialPaymentCanNotBeInGroupInvoice, // Partial Payment can not be in group invoice!
   groupInvoice_error_thisCustomerAlreadyExists, // This customer already exists
   groupInvoice_groupInvoiceByRegion_generally, // Group Invoice By Region
   groupInvoice_nowConstructingGroupInvoiceFromDrafts, // Now constructing group invoice from draft invoices, please wait!
   groupInvoice_numberOfProductsRows_generally, // Number of Product Rows
   groupInvoice_print_aish4groupInvoiceOrientation_generally, // Group invoice print orientation
   groupInvoice_print_option_aish4groupInvoice, // Group aish4 invoices
   groupInvoice_print_option_groupInvoiceOfCustomers, // Group invoice of customers
   groupInvoice_print_option_groupInvoiceOfSkuProducts, // Group invoice of sku products
   groupInvoice_print_option_individualCustomerInvoices, // Individual Customer Invoices
   groupInvoice_print_option_tryFit1PageHor, // Try Fit1PageHor
   groupInvoice_print_option_tryFit1PageVer, // Try Fit1PageVer
   httpserver_do_start, // Start the http server
   httpserver_do_stop, // Stop the http server
   httpserver_httpServerPartCantBeOpenedWhenOtherAppPartIsOpen, // Http server part can't be opened when other app part is open!
   httpserver_noAppPartCanBeOpenedWhenHttpServerPartIsOpen, // No app part can be opened when the http server part is open
   invoice_areYouSureToMarkInvoiceAsInvalid, // Are you sure to mark invoice as invalid?
   invoice_dateToCloseBy, // Date to Close By
   invoice_error_canNotSellCheaperThanMinimumSalePrice, // Can not sell cheaper than minimum sale price!
   invoice_error_canNotSellCheaperThanPurchasePrice, // Can not sell cheaper than purchase price!
   invoice_error_invoiceCanHaveMaximumThisLinesOfItems, // Invoice can have maximum {0} lines of items!
   invoice_excelTemplateForSaleInvoice, // Template for Sale Invoice
   invoice_info_generally, // Info
   invoice_innerError_idsOfCustomersContainsNonExistentId, // Ids of customers contains non-existent id's
   invoice_innerError_idsOfCustomersContainsServiceObjectId, // Ids of customers contains service object id
   invoice_innerError_idsOfCustomersContainsTheNoId, // Ids of customers contains "the no id"!
   invoice_innerError_idsOfCustomersIsEmpty, // Ids of customers is empty!
   invoice_innerError_invoiceListIsNull, // Invoice list is null!
   invoice_invoiceHasToHaveAtLeastOneLineItem, // Invoice has to have at least one line item!
   invoice_label_hasLastDateToCloseBy, // This invoice has a date to close by!
   invoice_lineitem_ratioToTheMainMeasureUnit, // Ratio to the main measure unit
   invoice_lineitem_unitPriceOfMainMeasure, // Unit price of main measure
   invoice_lineitem_youHaveNoPermissionToModifySalePrice, // You have no permission to modify sale price!
   invoice_noteFor_automaticDraftFromProductCompositions, // Automatically made up from product compositions
   invoice_paymentType_explanation_fullAtMomentPayment, // Customer should pay in full!
   invoice_paymentType_explanation_onCreditNoAtMomentPayment, // Customer bought on credit, because s/he was allowed to buy on credit and his/her debt limit is sufficient
   invoice_paymentType_explanation_partialPayment, // Customer paid in money (and bought on credit remaining part, because s/he was allowed to buy on credit and his/her debt limit is sufficient)
   invoice_paymentType_fullAtMomentPayment, // Cash
   invoice_paymentType_onCreditNoAtMomentPayment, // No Payment
   invoice_paymentType_partialPayment, // Partial Payment
   invoice_touchScreenButtons, // Touch Screen Buttons
   isnecessary_necessary, // necessary
   isnecessary_optional, // optional
   isnecessary_qstIsNecessary, // Is it necessary?
   keyboardKeyRightShift, // Right Shift
   licensekey_error_checksumMismatch, // Checksum mismatch
   licensekey_error_dateError, // This key does not cover this date!
   licensekey_error_fixingFailed, // Fixing Failed
   licensekey_error_generatedSerialOfFileIsEmpty, // Generated serial of file is empty!
   licensekey_error_hddKeyNotFound, // HDD key not found; please check the serial of HDD field
   licensekey_error_invalidCharsInSyntheticID, // Invalid chars in synthetic id!
   licensekey_error_keyIsNotForThisHdd, // This key is not for this HDD!
   licensekey_error_sthWentWrongWhenSavingUnlockKey, // Something went wrong when saving Unlock Key!
   licensekey_error_sthWentWrongWhenVerifyingUnlockKey, // Something went wrong when verifying unlock key!
   licensekey_error_syntheticIDhasToBe16charsLong, // Synthetic ID has to be 16 chars long!
   licensekey_error_syntheticIDisBlank, // Synthetic ID is blank!
   licensekey_error_syntheticIDisBlankInExpectedUnlockKey, // Synthetic ID is blank in Expected unlock key!
   licensekey_error_uniqueSerialOfFileIsEmpty, // Unique serial of file is empty!
   licensekey_error_unlockKeyForThisPeriodAlreadyExists, // enTorrizoWriting(There key covering this date already exists) : Unlock key for this period already exists!
   licensekey_error_unlockKeyMismatch, // Unlock key mismatch - serialized strings are not the same!
   licensekey_msg_dateInUnlockKeyIs, // Date in unlock key is {0}
   licensekey_msg_keyWasAdded, // Key was added!
   licensekey_msg_maybeDeviceDateWasModified_deviceDateIs, // This device's date is {0}
   licensekey_msg_unlockKeyIsAbsentForPeriod, // Unlock key is absent for this period!
   licensekey_type_HDD, // HDD
   licensekey_type_singleMonth, // month
   licensekey_type_singleQuarter, // quarter
   licensekey_type_wholeYear, // year
   licensekey_uilabel_hddSerial, // Serial of HDD
   licensekey_uilabel_remoteDbID, // Remote Database ID
   licensekey_uilabel_systemDisk, // System Disk
   licensekey_uilabel_unlockKeyReceivedFromUs, // Unlock Key Received from Us
   licensekey_uilabel_yourSyntheticIDtoBeSentUs, // Your Synthetic ID, to be sent to Us
   licensekey_warning_monthlyKeyIsAboutToExpire, // Your key is about to expire soon!
   localDraftInvoice_error_failedToReadSavedInvoice, // Failed to read saved invoice
   localDraftInvoice_invoicesSaved, // Saved
   localDraftInvoice_invoicesSent, // Sent
   localDraftInvoice_invoicesUnsent, // Unsent
   logicalOperand_and, // and
   logicalOperand_or, // or
   mainadditional_additional, // Additional
   mainadditional_main, // Main
   mainCurrencyName, // US Dollar
   measurename_length_1char, // One Character!
   measurename_length_2chars, // Two Characters!
   measurename_length_3chars, // Three Characters!
   measurename_length_none, // can be blank
   measurename_length_title, // minimum number of characters: {0}
   medianUnitPrice_fromAllFlow, // From All Flow
   medianUnitPrice_noMedianPrice, // No Median Price
   medianUnitPrice_withoutPromos, // Without Promos
   noteFor_whenComparingStockRemainders_excess, // Stock at hand (after creating this invoice) will exceed the stock remainder on the date of your choice
   noteFor_whenComparingStockRemainders_shortage, // Remainder of SKU's in stock (after creating this invoice) will be less than stock remainder on the date of your choice
   notToBeSoldCheaperThan_mainPurchasePriceInTheSkuDefinitionDirectory, // Main purchase price in the SKU's definition directory
   notToBeSoldCheaperThan_priceInTheLastPurchaseInvoice, // Unit price in the last purchase invoice
   notToBeSoldCheaperThan_title, // SKU's will not be sold cheaper than
   /// <summary>
   /// The number_ keys hold the word parts for writing amounts in words. They are grouped by
   /// magnitude: singles 0–9, teens 11–19, tens as multiples of 10, hundreds 1–9, then the scale
   /// words. For example, 215 is built from hundred_2, teen_15.
   /// </summary>
   number_billion_1, // Billion
   number_hundred_1, // One Hundred
   number_hundred_2, // Two Hundred
   number_hundred_3, // Three Hundred
   number_hundred_4, // Four Hundreds
   number_hundred_5, // Five Hundred
   number_hundred_6, // Six Hundred
   number_hundred_7, // Seven Hundred
   number_hundred_8, // Eight Hundred
   number_hundred_9, // Nine Hundred
   number_million_1, // Million
   number_single_0, // Zero
   number_single_1, // One
   number_single_2, // Two
   number_single_3, // Three
   number_single_4, // Four
   number_single_5, // Five
   number_single_6, // Six
   number_single_7, // Seven
   number_single_8, // Eight
   number_single_9, // Nine
   /// <summary>
   /// There is no teen_10; ten is covered by number_ten_1.
   /// </summary>
   number_teen_11, // Eleven
   number_teen_12, // Twelve
   number_teen_13, // Thirteen
   number_teen_14, // Fourteen
   number_teen_15, // Fifteen
   number_teen_16, // Sixteen
   number_teen_17, // Seventeen
   number_teen_18, // Eighteen
   number_teen_19, // Nineteen
   number_ten_1, // Ten
   number_ten_2, // Twenty
   number_ten_3, // Thirty
   number_ten_4, // Fourty
   number_ten_5, // Fifty
   number_ten_6, // Sixty
   number_ten_7, // Seventy
   number_ten_8, // Eighty
   number_ten_9, // Ninety
   number_thousand_1, // Thousand
   number_trillion_1, // Trillion
   /// <summary>
   /// This is the fallback text for a value the number parts cannot express.
   /// </summary>
   number_unknown, // !?
   objectStatus_forSearch_activeAndInactiveOnes, // Active And Inactive Ones
   objectStatus_forSearch_activeOnes, // Active Ones
   objectStatus_forSearch_deletedOnes, // Deleted Ones
   objectStatus_forSearch_inactiveOnes, // Inactive Ones
   objectStatus_forSearch_invalidOnes, // Invalid Ones
   objectStatus_forSearch_regardlessStatus, // Regardless Status
   objectStatus_type_active, // Active
   objectStatus_type_deleted, // Deleted
   objectStatus_type_inactive, // Inactive
   objectStatus_type_invalid, // Invalid
   /// <summary>
   /// The prefixFor_ texts end in " | " with a trailing space, because the status is placed in
   /// front of a name. A translation should keep the separator and the space so the name that
   /// follows stays apart from it.
   /// </summary>
   objectStatus_type_prefixFor_deleted, // Deleted | 
   objectStatus_type_prefixFor_inactive, // Inactive | 
   objectStatus_type_prefixFor_invalid, // Marked as invalid | 
   onlineOffline_offline, // Offline
   onlineOffline_online, // Online
   onlySingleInstanceOfAppIsAllowed, // Only a Single Instance of the App can be Opened!
   orderToPrepareSku_orderWasCompleted, // Order was completed!
   other_additional_info, // Additional Information
   other_asIs, // As is
   other_batchSizeForCacheBuilding, // Batch Size for Building Cache
   other_category_qstMarksUnknown, // Unknown ???????
   other_category_undefined, // Undefined
   other_colorNamesForOrdinaryInvoice, // Make Color Names for Printing Narrower
   other_config_sqliteBusyTimeoutInMinutes, // Database "Locked" Timeout
   other_couldntGetGpsLocation, // Coult not get GPS location!
   other_data_dynamic_binding, // Dynamic Binding
   other_data_empty, // Empty
   other_data_none, // None
   other_data_manual_input, // Manual Input
   other_deleteThisFileQuestion, // Delete This File?
   other_deviceNameHasToBeAtLeast5charsLong, // Device name field is mandatory and has to be at least 5 chars long!
   other_deviceNameTitle, // Device Name
   other_emailCantBeEmptyOrInvalid, // Email address can not be blank or invalid
   other_enterOtpPassword, // Enter OTP password
   other_error_noPrinterSettingsFoundForPrinting, // No printer settings were found for printing purposes!
   other_excelhelp_invc_columnsOfLineItem, // Columns of line items in the Excel file<br />&emsp;
   other_excelhelp_invc_dataForArbitraryPropsOfCustomers, // Data that you would like to see in the top part of Excel file<br />&emsp;
   other_excelhelp_invc_dataForExplanationArbitraryPropsOfCustomers, // Explanations for the data given above<br />&emsp;
   other_excelhelp_invc_dateShort, // Date of the invoice in short form<br />&emsp;
   other_excelhelp_invc_qrCodeCustomersGPSlocation, // QR Code with customer's GPS location<br />&emsp;
   other_excelhelp_invc_templateGroupTitle, // Template : group of tags <br />&emsp;
   other_excelhelp_invc_templateTitle, // Template <br />&emsp;
   other_excelhelp_invc_templateWhichOneCorrespondsToTypeOfInvoice, // Which one corresponds to type of invoice<br />&emsp;
   other_explanationForBarcodeOfBarcodeScales, // ( for example 25 in the barcode: &medbullet;&medbullet;<b>25</b>010004001003 )
   other_fonts_sizes_generally, // Fonts and Sizes
   other_fonts_sizes_heading0, // Font/size of heading0
   other_fonts_sizes_heading1, // Font/size of heading1
   other_fonts_sizes_heading2, // Font/size of heading2
   other_fonts_sizes_heading3, // Font/size of heading3
   other_fonts_sizes_heading4, // Font/size of heading4
   other_fonts_sizes_invoiceLineItemText, // Font/size of invoice line item text
   other_fonts_sizes_normalText, // Font/size of normal text
   other_imherenow_gpsTimestamp, // GPS timestamp
   other_imherenow_sourceOfTiles, // source of tiles
   other_imherenow_title, // I am here now
   other_imherenow_whichOnes, // Which ones?
   other_label_extendedEditing, // Extended Editing
   other_markall_invertMarks, // Invert marks
   other_markall_markAll, // Mark all
   other_markall_page_markAllInThisPage, // Mark all in this page
   other_markall_page_pageSizeToMarkAll, // Page size to mark all
   other_markall_unmarkAll, // Unmark all
   other_option_showAlsoSkuProductsWithNoStockRemainder, // Show also SKU products with no stock remainder
   other_optionDoNotContinueWasPressedSelected, // Last dialog result was \"do not continue\"; stopping
   other_optOverEmailTitle, // Receive OTP on E-Mail
   other_otp_invalid_format, // Password format mismatch: number of digits mismatch
   other_otp_mismatch, // Password mismatch: passwords do not match
   other_otp_timeout, // Timeout for password confirmation
   other_pageSize_A0, // A0
   other_pageSize_A1, // A1
   other_pageSize_A2, // A2
   other_pageSize_A3, // A3
   other_pageSize_A4, // A4
   other_pageSize_A5, // A5
   other_pageSize_A6, // A6
   other_pageSize_A7, // A7
   other_pageSize_A8, // A8
   other_pageSize_A9, // A9
   other_path_forDataExportFolder, // Data Export Folder
   other_paymentOnPurchase, // Payment on Purchase
   other_pleaseRestartAppForChangesToTakeEffect, // Please restart the application for changes to take effect
   other_pleaseSetupThisDevice, // Please set up this device!
   other_print_horizontally, // Horizontally
   other_print_vertically, // Vertically
   other_singleLineInputTitle, // Single Line Input
   other_size_mm, // Millimeter
   other_size_inch, // Inch
   other_size_pt, // Point
   other_sourceOnTheServerChangedPleaseSetUpThisDeviceAgain, // Source on the server has been changed; please set up this device again!
   other_thankYouForYourPurchase, // Thank you for your purchase!
   other_thereHasToBeAtLeast3minutesBetweenOtpRequests, // There has to be at least 3 minutes between OTP requests, try again in just a minute.
   other_thisAppRunsOnlyOn64bitWindows, // This app runs only on 64-bit Windows!
   other_uknown_itself, // Unknown
   /// <summary>
   /// The ordinals are zero-padded to two digits in the key name so the members sort in numeric
   /// order. Only the key is padded; the display text is not.
   /// </summary>
   pageNumber_01st, // 1st
   pageNumber_02nd, // 2nd
   pageNumber_03rd, // 3rd
   pageNumber_04th, // 4th
   pageNumber_05th, // 5th
   pageNumber_06th, // 6th
   pageNumber_07th, // 7th
   pageNumber_08th, // 8th
   pageNumber_09th, // 9th
   pageNumber_10th, // 10th
   pageNumber_11th, // 11th
   permission_allowedForTheseCustomers, // Allowed for These Customers
   permission_allowedForTheseSkuProducts, // Allowed for These SKU's
   permission_allowedForTheseUsers, // Allowed for These Users
   permission_prohibitedForTheseCustomers, // Prohibited for These Customers
   permission_prohibitedForTheseSkuProducts, // Prohibited for These SKU's
   permission_prohibitedForTheseUsers, // Prohibited for These Users
   pivot_datePeriodDivision_divideByPeriod_generally, // Divide by Period
   pivot_datePeriodDivision_doNotDivideByPeriod, // Do not Divide by Period
   pivot_datePeriodDivision_year_generally, // Year
   pivot_datePeriodDivision_yearQuarter_generally, // Year/Quarter
   pivot_datePeriodDivision_yearQuarterMonth_generally, // Year/Quarter/Month
   pivot_datePeriodDivision_yearQuarterMonthDay_generally, // Year/Quarter/Month/Day
   pivot_title_count, // Count
   pivot_title_quantity, // Quantity
   pivot_title_sum, // Sum
   pivot_title_total_grand, // Grand Total
   pivot_title_total_itself, // Total
   poleDisplayType_genericText2lines, // Generic Text (2 lines)
   poleDisplayType_gsanLed8singleLine, // GSAN LED-8 Single Line
   poleDisplayType_showInIndependentWindow, // Show in Independent Window
   posDeviceType_noneExists, // No Pos Device Exists
   /// <summary>
   /// These code prefixes end in a hyphen because a code is appended straight after them.
   /// </summary>
   prefixFor_codeTxt_customer, // CUS-
   prefixFor_codeTxt_employee, // EMP-
   prefixFor_codeTxt_sku, // SKU-
   previewOf_command_archiveAndEventsOfItem, // Archive and Events of the...
   previewOf_command_openIt, // Open it
   previewOf_command_print, // Print...
   previewOf_command_toExcel, // To Excel...
   price_priceSingular_generally, // Price
   price_priceSingular_inboundPrice, // Inbound Price
   price_priceSingular_outboundPrice, // Outbound Price
   price_priceSingular_purchasePriceGenerally, // Purchase Price
   price_priceSingular_salePriceGenerally, // Sale Price
   price_priceSingular_unitPrice, // Unit Price
   price_pricesPlural_generally, // Prices
   price_skuCard_type_4thPrice, // Manual Selection of 4th Price
   price_skuCard_type_mainPurchasePrice, // Main Purchase Price
   price_skuCard_type_mainSalePrice, // Main Sale Price
   price_skuCard_type_minimumSalePrice, // Minimum Sale Price
   price_totalPrice_generally, // Total Price
   /// <summary>
   /// Unlike most keys, the label designer's barcode-rule keys carry their own key-style identifier
   /// as the English text rather than a sentence.
   /// </summary>
   labelDesigner_barcodeRules_ean13_invalidLength, // labelDesigner_barcodeRules_EAN13_InvalidLength
   labelDesigner_barcodeRules_ean13_invalidCheckDigit, // labelDesigner_barcodeRules_EAN13_InvalidCheckDigit
   labelDesigner_barcodeRules_ean8_invalidLength, // labelDesigner_barcodeRules_EAN8_InvalidLength
   labelDesigner_barcodeRules_ean8_invalidCheckDigit, // labelDesigner_barcodeRules_EAN8_InvalidCheckDigit
   labelDesigner_barcodeRules_upcA_invalidLength, // labelDesigner_barcodeRules_UPCA_InvalidLength
   labelDesigner_barcodeRules_upcA_invalidCheckDigit, // labelDesigner_barcodeRules_UPCA_InvalidCheckDigit
   labelDesigner_barcodeRules_upcE_invalidLength, // labelDesigner_barcodeRules_UPCE_InvalidLength
   labelDesigner_barcodeRules_upcE_invalidCheckDigit, // labelDesigner_barcodeRules_UPCE_InvalidCheckDigit
   labelDesigner_barcodeRules_itf_numericOnly, // labelDesigner_barcodeRules_ITF_NumericOnly
   labelDesigner_barcodeRules_itf14_invalidLength, // labelDesigner_barcodeRules_ITF14_InvalidLength
   labelDesigner_barcodeRules_itf14_invalidCheckDigit, // labelDesigner_barcodeRules_ITF14_InvalidCheckDigit
   labelDesigner_barcodeRules_itf_evenDigitsOnly, // labelDesigner_barcodeRules_ITF_EvenDigitsOnly
   labelDesigner_barcodeRules_gs1_128_capacityExceeded, // labelDesigner_barcodeRules_Code128_CapacityExceeded
   labelDesigner_barcodeRules_code128_asciiOnly, // labelDesigner_barcodeRules_Code128_ASCIIOnly
   labelDesigner_barcodeRules_codabar_invalidFormat, // labelDesigner_barcodeRules_Codabar_InvalidFormat
   labelDesigner_barcodeRules_code39_invalidFormat, // labelDesigner_barcodeRules_Code39_InvalidFormat
   labelDesigner_barcodeRules_code93_asciiOnly, // labelDesigner_barcodeRules_Code93_ASCIIOnly
   labelDesigner_barcodeRules_msi_numericOnly, // labelDesigner_barcodeRules_MSI_NumericOnly
   labelDesigner_barcodeRules_plessey_hexOnly, // labelDesigner_barcodeRules_Plessey_HexOnly
   labelDesigner_barcodeRules_qrCode_maxLength, // labelDesigner_barcodeRules_QRCode_MaxLength
   labelDesigner_barcodeRules_dataMatrix_maxLength, // labelDesigner_barcodeRules_DataMatrix_MaxLength
   labelDesigner_barcodeRules_aztec_maxLength, // labelDesigner_barcodeRules_Aztec_MaxLength
   labelDesigner_barcodeRules_pdf417_maxLength, // labelDesigner_barcodeRules_PDF417_MaxLength
   labelDesigner_barcodeRules_unsupportedFormat, // labelDesigner_barcodeRules_UnsupportedFormat
   labelDesigner_barcodeRules_gs1_cantBeEmpty, // labelDesigner_barcodeRules_GS1_CantBeEmpty
   labelDesigner_barcodeRules_gs1_mustStartWithAi, // labelDesigner_barcodeRules_GS1_MustStartWithAI
   labelDesigner_barcodeRules_gs1_expectedOpeningBracket, // labelDesigner_barcodeRules_GS1_ExpectedOpeningBracket
   labelDesigner_barcodeRules_gs1_unclosedBracket, // labelDesigner_barcodeRules_GS1_UnclosedBracket
   labelDesigner_barcodeRules_gs1_invalidAi, // labelDesigner_barcodeRules_GS1_InvalidAI
   labelDesigner_barcodeRules_gs1_aiHasNoValue, // labelDesigner_barcodeRules_GS1_AIHasNoValue
   labelDesigner_barcodeRules_gs1_invalidCharacters, // labelDesigner_barcodeRules_GS1_InvalidCharacters
   labelDesigner_barcodeRules_gs1_gtinInvalidLength, // labelDesigner_barcodeRules_GS1_GTINInvalidLength
   labelDesigner_barcodeRules_gs1_gtinInvalidCheckDigit, // labelDesigner_barcodeRules_GS1_GTINInvalidCheckDigit
   labelDesigner_barcodeRules_gs1_ssccInvalidLength, // labelDesigner_barcodeRules_GS1_SSCCInvalidLength
   labelDesigner_barcodeRules_gs1_ssccInvalidCheckDigit, // labelDesigner_barcodeRules_GS1_SSCCInvalidCheckDigit
   labelDesigner_barcodeRules_gs1_dateInvalidFormat, // labelDesigner_barcodeRules_GS1_DateInvalidFormat
   labelDesigner_barcodeRules_gs1_dateInvalidMonth, // labelDesigner_barcodeRules_GS1_DateInvalidMonth
   labelDesigner_barcodeRules_gs1_dateInvalidDay, // labelDesigner_barcodeRules_GS1_DateInvalidDay
   labelDesigner_barcodeRules_gs1_aiMaxLength20, // labelDesigner_barcodeRules_GS1_AIMaxLength20
   labelDesigner_barcodeRules_gs1_quantityMax8Digits, // labelDesigner_barcodeRules_GS1_QuantityMax8Digits
   labelDesigner_barcodeRules_gs1_measurementExact6Digits, // labelDesigner_barcodeRules_GS1_MeasurementExact6Digits
   labelDesigner_barcodeRules_gs1_fieldLengthExceeded, // labelDesigner_barcodeRules_GS1_FieldLengthExceeded
   labelDesigner_barcodeRules_gs1_noValidAiFound, // labelDesigner_barcodeRules_GS1_NoValidAIFound
   labelDesigner_contentType_barcodeEAN_8_13, // Barcode (EAN-8/13)
   labelDesigner_contentType_image, // Image
   labelDesigner_contentType_shapeArrow, // Shape: Arrow
   labelDesigner_contentType_shapeEllipse, // Shape: Ellipse
   labelDesigner_contentType_shapeLine, // Shape: Line
   labelDesigner_contentType_shapeRectangle, // Shape: Rectangle
   labelDesigner_contentType_shapeStar, // Shape: Star
   labelDesigner_contentType_shapeTriangle, // Shape: Triangle
   labelDesigner_contentType_shapePentagon, // Shape: Pentagon
   labelDesigner_contentType_shapeOctagon, // Shape: Octagon
   labelDesigner_contentType_shapeHouseBadge, // Shape: House Badge
   labelDesigner_contentType_shapeTicketStub, // Shape: Ticket Stub
   labelDesigner_contentType_shapeSpeechBubble, // Shape: Speech Bubble
   labelDesigner_contentType_shapeScallopedSeal, // Shape: Scalloped Seal
   labelDesigner_contentType_shapeDiamond, // Shape: Diamond
   labelDesigner_contentType_shapeChamferedTag, // Shape: Chamfered Tag
   labelDesigner_contentType_shapeCross, // Shape: Cross
   labelDesigner_contentType_shapeTearDrop, // Shape: Tear Drop
   labelDesigner_contentType_shapeTrapezoid, // Shape: Trapezoid
   labelDesigner_contentType_shapeLeaf, // Shape: Leaf
   labelDesigner_contentType_shapeChevron, // Shape: Chevron
   labelDesigner_contentType_shapeHexagon, // Shape: Hexagon
   labelDesigner_contentType_shapePlaque, // Shape: Plaque
   labelDesigner_contentType_shapeSalePercentOff, // Shape: Burst
   labelDesigner_contentType_shapeShieldFlatTop, // Shape: Shield
   labelDesigner_contentType_shapeCrestedShield, // Shape: Shield with Crest
   labelDesigner_contentType_shapeNotchedPricePendant, // Shape: Pendant
   labelDesigner_contentType_shapePointedPricePendant, // Shape: Flag
   labelDesigner_contentType_shapeCurvedBanner, // Shape: Curved Banner
   labelDesigner_contentType_shapeDiagonalSash, // Shape: Diagonal Sash
   labelDesigner_contentType_shapeFishtailRibbon, // Shape: Fishtail Ribbon
   labelDesigner_contentType_shapCustomShape, // Shape: Custom shape
   labelDesigner_contentType_text, // Text
   labelDesigner_contentGroup_shape_geometry, // "Basic geometry"
   labelDesigner_contentGroup_shape_trade, // "Trade and marketing"
   labelDesigner_generally_color, // Color
   labelDesigner_generally_fill_color, // Fill Color
   labelDesigner_ui_shape_fill_title, // "Shape Fill"
   labelDesigner_ui_rectangle_radius, // "Corner Radius"
   labelDesigner_generally_stroke_color, // Stroke Color
   labelDesigner_generally_transparency, // Transparency
   labelDesigner_generally_flip_v, // Flip V
   labelDesigner_generally_flip_h, // Flip H
   labelDesigner_render_mirrored_v, // (Mirrored V)
   labelDesigner_render_mirrored_h, // (Mirrored H)
   labelDesigner_stretch_titleItself, // Stretch
   labelDesigner_stretch_fill, // Fill
   labelDesigner_stretch_none, // None
   labelDesigner_stretch_uniformNormal, // Uniform
   labelDesigner_stretch_uniformToFill, // Uniform to Fill
   labelDesigner_ui_actionRemoveDelete, // Remove
   labelDesigner_ui_drawFrameAroundEachItem, // Print Borders Around Each Label
   labelDesigner_ui_font_align_center, // Center
   labelDesigner_ui_font_align_left, // Left
   labelDesigner_ui_font_align_right, // Right
   labelDesigner_ui_font_alignmentTitle, // Text Alignment
   labelDesigner_ui_font_option_boldPrinting, // Bold Printing for the Font
   labelDesigner_ui_font_option_italics, // Italics
   labelDesigner_ui_font_option_strikethrough, // Strikethrough
   labelDesigner_ui_font_option_underscore, // Underscore
   labelDesigner_ui_font_sampleText, // Font Face Sample Text
   labelDesigner_ui_font_settingsTitle, // Font Settings
   labelDesigner_ui_font_size, // Size
   labelDesigner_ui_font_title, // Font Face
   labelDesigner_ui_rotation, // Rotation
   labelDesigner_ui_image, // Image
   labelDesigner_ui_lockUnlockPlacementSizeRotation, // Lock/Unlock Placement, Size, and Rotation
   labelDesigner_ui_paper_dpiResolution, // Printer Resolution (DPI)
   labelDesigner_ui_paper_innermargin_betweenCols, // Horizontal Spacing
   labelDesigner_ui_paper_innermargin_betweenRows, // Vertical Spacing
   labelDesigner_ui_paper_innermargins, // Margins (Inner)
   labelDesigner_ui_paper_margin_bottom, // Bottom
   labelDesigner_ui_paper_margin_left, // Left
   labelDesigner_ui_paper_margin_right, // Right
   labelDesigner_ui_paper_margin_top, // Top
   labelDesigner_ui_paper_margins, // Margins (Outer)
   labelDesigner_ui_paper_numberOfBlankItemsFromBeginning, // Number of Blank Labels from Beginning
   labelDesigner_ui_paper_other_landscapePrinting, // Landscape Printing
   labelDesigner_ui_paper_other_numberOfCopiesOfEachItemToPrint, // Number of Copies of Each Item to Print
   labelDesigner_ui_paper_other_rotateItemBy90degreesBeforePrinting, // Rotate Each Label by 90 Degrees Before Printing
   labelDesigner_ui_paper_pageSettingsTitle, // Page Settins
   labelDesigner_ui_paper_size_height, // Heigth
   labelDesigner_ui_paper_size_paperHasNoHeightItsRollpaper, // Paper Has no Height, Its Rollpaper
   labelDesigner_ui_paper_size_title, // Paper Size
   labelDesigner_ui_paper_size_width, // Width
   labelDesigner_ui_text_do_trim, // Trim
   labelDesigner_ui_text_do_wrap, // Text Wrapping
   labelDesigner_ui_text_shrink_to_fit, // Shrink Text to Fit
   labelDesigner_ui_stroke_thickness, // Thickness
   labelDesigner_ui_stroke_title, // Outline
   labelDesigner_ui_stroke_miter_limit_title, // Miter Limit
   labelDesigner_ui_title_config_adjust_box, // "Adjust Box"
   labelDesigner_ui_title_config_adjust_shape, // "Adjust Shape"
   labelDesigner_ui_error_color_format_rr_gg_bb, // Color format isRRGGBB
   labelDesigner_ui_pen_line_cap_title, // Line End Cap Type
   labelDesigner_ui_pen_line_cap_type_round, // Round
   labelDesigner_ui_pen_line_cap_type_square, // Square
   labelDesigner_ui_pen_line_cap_type_butt, // Flat
   labelDesigner_ui_pen_line_join_title, // Line Join Type
   labelDesigner_ui_pen_line_join_type_round, // Round
   labelDesigner_ui_pen_line_join_type_bevel, // Bevel
   labelDesigner_ui_pen_line_join_type_miter, // Miter
   labelDesigner_sample_yourTextHere, // Your Text Here
   labelDesigner_textConfig, // Text Config
   /// <summary>
   /// Here the placeholder is written {{0}}. In composite formatting, doubled braces come out as a
   /// literal "{0}" rather than taking an argument.
   /// </summary>
   labelDesigner_warning_unrecognized_content_id_raw_properties_and_values_are_retained, // Unrecognized content id : {{0}}, raw properties and values are retained
   labelDesigner_warning_unsupported_or_corrupted_content_type, // Unsupported or corrupted content type: {{0}}
   labelDesigner_valueShouldBe, // Value "{0}" should be {1}...
   printTo_printer_autoselect, // Will Be Auto-Selected
   printTo_printer_receiptPrinter, // Receipt Printer
   printTo_printer_standardPrinter, // Standard Printer
   printTo_title, // Print To
   productFlow_nameOfAdditionalMeasure, // Name of Additional Measure
   productFlow_nameOfMainMeasure, // Name of Main Measure
   productFlow_qtyAndPrice, // Qty and Price
   productFlow_qtyInAdditionalMeasure, // Qty in Additional Measure
   productFlow_ratioToMainMeasureOfAdditionalMeasure, // Ratio to the main measure of the Additional Measure
   productFlow_title_isApromotion, // Is this a Promotion?
   profitloss_generally, // Profit-Loss
   profitloss_loss, // Loss
   profitloss_noLossOrProfit, // No Profit or Loss
   profitloss_profit, // Profit
   promo_priceType_byActualPriceInInvoice, // By Actual Price in Invoice
   promo_priceType_byMainPurchasePrice, // By Main Purchase Price
   promo_priceType_byMainSalePrice, // By Main Sale Price
   promo_priceType_generally, // Price
   promo_type_bySkuProductQuantity, // By number of SKU'S
   promo_type_bySumMoney, // by Total Purchase Price
   promo_type_generally, // Type
   propertyname_id, // Codename
   propertyname_status, // Status
   qst_doCloseTheApp, // Do You Want to Close the App?
   receiptPrinter_config_cashtransaction_cashierUser, // Cashier
   receiptPrinter_config_cashtransaction_overduePayments, // Overdue Payments
   receiptPrinter_config_companyAddress, // Company Address
   receiptPrinter_config_companyName, // Company Name
   receiptPrinter_config_companyPhone, // Company Phone
   receiptPrinter_config_customersAddress, // Counterparty's Address
   receiptPrinter_config_customersAreCongratulatedWithUpcomingBirthdayStartingThisDaysBefore, // Check for Upcoming Birthdays (Days Before)
   receiptPrinter_config_customersMobilePhone, // Counterparty's Mobile Phone
   receiptPrinter_config_customersPhone, // Counterparty's Phone Number
   receiptPrinter_config_invoice_2ndCustomer, // Second Customer
   receiptPrinter_config_invoice_book, // Book (of Account)
   receiptPrinter_config_invoice_cashierOrSeller, // Cashier/Seller
   receiptPrinter_config_invoice_countByAddionalMeasure, // Count by Additional Measure
   receiptPrinter_config_invoice_countByMainMeasure, // Count by Main Measure
   receiptPrinter_config_invoice_invoiceCode, // Code of Invoice
   receiptPrinter_config_invoice_invoiceType, // Invoice Type
   receiptPrinter_config_invoice_lineItem_barcodeOfSku, // Barcode of Product/Sku
   receiptPrinter_config_invoice_lineItem_codeOfSku, // Code of Product/Sku
   receiptPrinter_config_invoice_lineItem_currencyNameInPrice, // Currency Name in Price
   receiptPrinter_config_invoice_lineItem_nameOfMeasureUnit, // Name of Measure Unit
   receiptPrinter_config_invoice_lineItem_priceBeforeDiscount, // Lineitem Price Before Discount
   receiptPrinter_config_invoice_lineItem_rowNumber, // Item Row Number
   receiptPrinter_config_invoice_lineItem_totalPriceSingleRowSum, // Total Price (Of single Row)
   receiptPrinter_config_invoice_saleInvoice_customTitleForDiscountAmountWhenPriceIsHigher, // Custom Caption for "Discount amount" when price is higher
   receiptPrinter_config_invoice_saleInvoice_customTitleForTheBook, // Custom Caption for the Book
   receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_customersBalanceBeforeInvoice, // Customer's Balance Before Invoice
   receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_customersTotalBalance, // Customer's Total Balance
   receiptPrinter_config_invoice_saleInvoice_inMomentNoPaymentOrPartialPayment_overdueDebtOfCustomer, // Overdue debt of customer
   receiptPrinter_config_invoice_saleInvoice_inMomentPayment_paidAmountAndChange, // Paid Amount and Change
   receiptPrinter_config_invoice_saleInvoice_lastDateToCloseBy, // Date to Close By
   receiptPrinter_config_invoice_saleInvoice_partialPayment_amountPaid, // Amount Paid
   receiptPrinter_config_invoice_saleInvoice_paymentType, // Payment Type
   receiptPrinter_config_invoice_saleInvoice_qrCodeWithCustomersGpsLocation, // QR Code with Customer's GPS Location
   receiptPrinter_config_invoice_showPricesWithOrWithoutDiscountEvenIfThePriceIsHigher, // Show Prices with or without Discount, Even if They are Higher!
   receiptPrinter_config_invoice_totalWeight, // Total Weight
   receiptPrinter_config_invoice_trimSkuNameToThisMaxLength, // Trim SKU Name to this Max Length
   receiptPrinter_config_invoice_warehouse, // Warehouse
   receiptPrinter_config_printLinesBetweenColumns, // Print Vertical Lines Between Columns Instead of Blank Spaces
   receiptPrinter_config_printLinesBetweenRows, // Print Horizontal Lines Between Rows
   receiptPrinter_config_printRowHeaders, // Print Column Names
   receiptPrinter_config_receiptsAfterFirstShouldContainCOPYwarning, // Receipts after First Should Contain "COPY..." Watermark
   receiptPrinter_config_secondsToPauseBetweenPrints, // Seconds Between Two Prints
   receiptPrinter_config_title_whatToShowOnReceipt, // "What to Show on Receipt"
   receiptPrinter_config_whenPrintingGroupInvoicesDoGroupReceiptsByCustomer, // When printing group invoices: Do group receipts by customer
   receiptPrinter_error_canNotDeleteAsItIsUsedAtLeastIn1skuProductDefinition, // Can not delete as receipt printer is used at least in 1 sku product definition!
   receiptPrinter_error_failedToPrintToNetworkPrinter, // Failed to print to network printer!
   receiptPrinter_error_scanResultNoDeviceFound, // No device was found in the specified network
   receiptPrinter_label_before, // Before
   receiptPrinter_label_copy, // COPY
   receiptPrinter_label_moneyAmountPaid, // Money Amount Paid
   receiptPrinter_label_moneySum, // Money Sum
   receiptPrinter_label_overdueDebt, // Overdue Debt
   receiptPrinter_label_partialPayment, // Partial Payment
   receiptPrinter_label_quantityAndPrice, // Qty& Price
   receiptPrinter_label_receiptTitlePaymentMade, // Payment made
   receiptPrinter_label_receiptTitlePaymentReceived, // Payment Received
   receiptPrinter_letterCasing_generally, // Letter Casing
   receiptPrinter_letterCasing_lowerCase, // Lower Case
   receiptPrinter_letterCasing_upperCase, // Upper Case
   receiptPrinter_logo_failedToLoadTheImage, // Failed to load the image!
   receiptPrinter_logo_imageShouldntBeBiggerThan, // Logo image width shouldn't be bigger than 512 pixels
   receiptPrinter_logo_imageSize_generally, // Logo image size
   receiptPrinter_template_errorPrintTypeShouldNotBeThis, // Printer settings print type {0} should not be {1}
   receiptPrinter_textEncoding_englishAlphabet, // English Alphabet
   receiptPrinter_textEncoding_generally, // Text Encoding
   receiptPrinter_textEncoding_russianAlphabet, // Russian Alphabet
   receiptPrinter_textEncoding_turkishAlphabet, // Turkish Alphabet
   receiptPrinter_textEncoding_turkmenAlphabet, // Turkmen Alphabet
   receiptPrinter_textEncoding_uzbekAlphabet, // Uzbek Alphabet
   receiptPrinter_type_genericText, // Generic Text Printer
   receiptPrinter_type_network, // Network Printer
   receiptPrinter_type_noPrinter, // No Printer
   receiptPrinter_ui_explanation_allCommandsShouldBeInDecimalSystemNotHex, // All commands should be in decimal system! (not hexadecimal)
   receiptPrinter_ui_explanation_beepSound, // If you don't listen beep sound, please contact the manufacturer of the printer, as that "beep" command is missing in the printer firmware - consider investing in a new printer!
   receiptPrinter_ui_explanation_charSize, // 17 is normal one,
   receiptPrinter_ui_explanation_codepage_cyrillic, // Exp: 46 in SPRT printers for Cyrillic character Codepage,
   receiptPrinter_ui_explanation_codepage_turkish, // exp: 82,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, Turkish in Epson POS-X Standard Printer Emulation Mode,
   receiptPrinter_ui_explanation_codepage_turkmen, // exp: 83 ,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, Turkmen in Epson POS-X Standard Printer Emulation Mode,
   receiptPrinter_ui_explanation_cutPaper, // or +4,
   receiptPrinter_ui_explanation_openCashDrawer, // 27,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, 112,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, 0,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, 55,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
   receiptPrinter_ui_explanation_printStoredNVbitImage, // 28,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, 112,,,,,,,,,,,,,,,,,,,,,,,,, 0,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,, 1,,,,,,,,,,,,,,,,,,,,,,,, 49,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,,
   receiptPrinter_ui_label_backfeedPaperBeforePrinting, // Feed Paper Before Printing (N-lines)
   receiptPrinter_ui_label_cmd_afterprinting, // After printing
   receiptPrinter_ui_label_cmd_beforeprinting, // Before printing
   receiptPrinter_ui_label_cmd_beginBoldPrinting, // Begin Bold Printing
   receiptPrinter_ui_label_cmd_stopBoldPrinting, // Stop Bold Printing
   receiptPrinter_ui_label_howManyCharsFitIntoRow, // How many chars fit into a row                          :
   receiptPrinter_ui_label_howManyCharsLeaveBlankFromLeft, // How many chars leave blank from left                             :
   receiptPrinter_ui_label_howManyCharsWidthIsSkuNameColumn, // How many chars width is sku name column                          :
   receiptPrinter_ui_label_noteToAddAfterPrinting, // Note to add after printing
   receiptPrinter_ui_label_numberOfBlankLinesAfterPrinting, // Number of blank lines in the end                        :
   receiptPrinter_ui_label_pauseBetweenPrintsInMilliseconds, // Pause between prints (in millisecond)  :
   receiptPrinter_ui_label_printerName, // Printer Name
   receiptPrinter_ui_label_printLinesInAbatchOfHowManyLines, // Print lines in a batch of [how many lines]    :
   receiptPrinter_ui_label_printLogoIfExists, // Print Logo if Exists
   receiptPrinter_ui_label_titleForPrintCommands, // "Title for printing commands"
   remainder_filter_counterAgent_equalTo0, // Balances/Remainders that are = 0
   remainder_filter_counterAgent_greaterThan0, // Balances/Remainders that are > 0
   remainder_filter_counterAgent_lessThan0, // Balances/Remainders that are < 0
   remainder_filter_counterAgent_notEqualTo0, // Balances/Remainders that are not 0
   remainder_filter_sku_equalTo0, // Remainders that are = 0
   remainder_filter_sku_greaterThan0, // Stock that is > 0
   remainder_filter_sku_lessThan0, // Stock that is < 0
   remainder_filter_sku_notEqualTo0, // Remainders that are not 0
   report_averageOrderValueOfInvoices, // Average worth of invoices
   report_customerBirthday_numberOfDaysInWhichBirthdayComes, // Number of days in which birthday comes
   report_customerBirthday_remainingDaysBeforeBirthday, // Remaining days before birthday
   report_error_cantPrintThisReportFromAppDirectly, // Save as Excel file and print manually from Excel, you can't print this report from the app directly.
   report_error_notAllConditionsWereProvidedForCalculation, // Not all conditions were provided to calculate the report
   report_msg_precalcOperationsAreBeingDone, // Pre-Calculations are being done ... please wait
   report_msg_reportWasSuccessfullyCalculated, // Report was calculated successfully!
   report_multipleCustomerBalances_excelExport_customersAddressColumn, // Address
   report_multipleCustomerBalances_excelExport_customersPhoneNumbersColumn, // Phone Numbers
   report_multipleCustomerBalances_excelExport_eployeesSalaryColumn, // Salary
   report_multipleCustomerBalances_excelExport_transactionsOfSingleCustomer_all, // Transactions of All Books
   report_multipleCustomerBalances_excelExport_transactionsOfSingleCustomer_none, // Separate per Book (With Balance)
   report_multipleCustomerBalances_showOnesWhoDoesNotHaveTxsInThisPeriod, // Show Even Ones Without Balances or Transactions in this Period
   report_profitLoss_tryToCalculateRemovingInboundReturnInvoices, // Paired inbound return was detected; results may be erroneous
   report_template_thisNumberOfSkusHaveNoPercentage, // {0} products/skus have no assigned percentages
   resource_duplicateWasFound, // Duplicate was found
   resource_resourceWasNoFound, // Resource was not found
   reviseLock_generally, // Revise Lock
   reviseLock_globalLockOfTheDb, // Global Lock of the DB
   reviseLock_ofTheCounteragent, // of the Counteragent
   reviseLock_ones_lockedLowercase, // locked
   reviseLock_ones_unlockedLowercase, // unlocked
   reviseLock_status_verified, // Status: verified
   reviseLock_wasLocked, // Revise Locked
   reviseLock_wasUnlocked, // Revise Unlocked
   salePricierCheaper_cheaperOnes, // Cheaper Ones
   salePricierCheaper_pricierOnes, // Pricier Ones
   salePricierCheaper_samePrice, // Same Price
   search_book_groupOfBook, // Group of the Book
   search_cashtx_onlyPaymentsOfInvoicesWithDateToCloseBy, // Only Payments of Invoices with Date to Close By
   search_common_foundItemsCount, // Found Items
   search_common_nothingWasFound, // This {0} is New, Nothing was Found.
   search_common_selectedItemsCount, // Selected Items
   search_counteragent_searchInTheseOnes, // Search in these Ones
   search_customer_mobilephone, // Mobile Phone
   search_customer_region, // Region
   search_customer_showOnlyOnes_hasToPayInCashWhenBuying, // Show Only Ones Who Has to Pay in Cash When Buying
   search_customer_showOnlyOnes_notAffectingGeneralBalance, // Show Only Ones Not Affecting General Balance
   search_customer_showOnlyOnes_notHavingSpecialCodes, // Show Only Ones Not Having Special Codes
   search_customer_specialCode, // Special Code
   search_discountGeneral_forWhichSkus, // Which Skus?
   search_doSelectAll, // Select all
   search_draftTransaction_onesSentToWhom, // Sent Ones by Me
   search_draftTransaction_onesThatCameFromUsers, // Sent to Me
   search_eventObject_eventsByWhom, // Events by Whom
   search_eventObject_eventsForWhichObjectType, // Events For Which Object Type
   search_eventObject_eventsOfWhichType, // Events of which Type
   search_eventObject_exportImHereEventsToKmlFile, // Export 'I am there' events to a KML File
   search_eventObject_forWhichPeriod, // For Which Period
   search_eventObject_itemMenu_foundDifferences, // Found Differences
   search_eventObject_itemMenu_noDifferenceWasFound, // No Difference Was Found (Shows ones from the Past)
   search_eventObject_itemMenu_showDiff, // Show Diff
   search_eventObject_itemMenu_showModifiedState, // Go the Modified Verion
   search_eventObject_itemMenu_showUnmodifiedState, // Go the New Verion
   search_invoice_onlyInvoicesWithDateToCloseBy, // Only Invoices with Date to Close By
   search_objectstatus_whichOnesToShow, // Which Ones do you want to See?
   search_onesWithBarcode, // Only Ones with Barcode
   search_onesWithoutBarcode, // Only Ones without Barcode
   search_option_searchInAllPropertiesSpecialCodes, // Option: Search in All Properties: Special Codes
   search_sku_skusOfThisInvoice, // Skus of This Invoice
   search_sku_skusOfWhichWarehouse, // Skus of Which Warehouse?
   search_sku_skusWithPricesInWhichCurrency, // SKU's with Prices in Which Currency?
   search_textMatchingIsBeginsWith, // Text Matching is: "Starts With"
   search_transaction_codeOfInvoice, // Code of the Invoice
   search_transaction_datePeriod, // Date Period
   search_transaction_noteOfLineItem, // Note of Line Item
   search_transaction_onesOfTheseBooks, // Ones of These Books
   search_transaction_showInvoicesOfTheSkus, // Show Invoices of These SKU'S
   search_transaction_showOnesVoidedInThisPeriod, // Show Ones Voided in This Period
   search_transactions_doShowOnlyInvalidatedOnes, // Show only invalidated ones
   search_transactions_doShowOnlyValidOnes, // Show Only Valid Ones
   search_wnd_commandOther_couldnotDeactivateSelectedDraftOrTuckedAwayTransaction, // Could not make the draft or the tucked away transaction inactive. You may want to use the option 'Remove Inactive/Invalid Transactions from the DB' for removing inactive and invalid transactions and see if that corrects the issue for this transaction
   search_wnd_commandOther_doDeactivateSelectedDraftOrTuckedAwayTransaction, // Make Selected Draft/Tucked Away Transaction Inactive...
   search_wnd_commandOther_qst_deactivateSelectedDraftOrTuckedAwayTransaction, // Do You Want to Make this Draft or Tucked Away Transaction Inactive?
   search_wnd_currentListTitle, // Search Window's Current List
   search_wnd_windowTitle, // Search Window
   server_account_error_noSuchDatabaseFound, // No such database was found: {0}
   server_account_error_noSuchUserFound, // No such user was found: {0}
   server_account_error_thisDatabasesStatusIsInactive, // This database's status is inactive!
   server_account_error_thisDeviceNameIsNotInTheAllowedDevicesList, // This device name [{0}] is not in the allowed devices list of {1}
   server_account_error_thisUsersStatusIsInactive, // This users status is inactive!
   server_account_error_userWasNotSpecified, // User was not specified [should be \"_user:username\"]
   server_adminTask_accountTitleWasUpdatedSuccessfully, // Account title was updated successfully
   server_adminTask_accountWasDeletedSuccessfully, // Account was successfully deleted
   server_adminTask_allowedDevicesTitle, // Allowed Devices
   server_adminTask_areYouSureYouWantToDeleteYourAccount, // Are you sure you want to delete your account?
   server_adminTask_createDatabase, // Create database...
   server_adminTask_databaseDeletionIsImpossibleBecauseItsRestoring, // Database deletion is impossible because its restoring now and process is not complete
   server_adminTask_databaseMenu_areYouSureToDelete, // Are you sure to delete this database?
   server_adminTask_databaseMenu_changeDbTitle, // Change db title...
   server_adminTask_databaseMenu_deleteDb, // Delete this Database
   server_adminTask_databaseNameWasUpdatedSuccessfully, // Database name was updated successfully
   server_adminTask_databaseWasCreatedSuccessfully, // Database was created successfully!
   server_adminTask_databaseWasDeletedSuccessfully, // Database was deleted successfully!
   server_adminTask_deleteAccount, // Delete account...
   server_adminTask_deleteDatabase, // Delete database...
   server_adminTask_newDatabaseName, // New Database Name
   server_adminTask_removeDeviceFromAllowed_noDeviceFound, // Could not remove device from allowed devices, as device name was not found in the database
   server_adminTask_restore_noBackupFileWasFound, // No backup file was found!
   server_adminTask_restore_uploadingFileToServer, // Uploading file to server, please wait ...
   server_adminTask_status_forAdmin, // Admin
   server_adminTask_status_forAll, // For Any User
   server_canRestoreFromBackupOnlyToAnEmptyDatabase, // Can restore from backup only to an empty database
   server_couldntconnecttodatabase, // Couldn't connect to database: [{0}]
   server_couldntcreatedatabase, // Couldn't create database: [{0}]
   server_couldntwritedocumenttodatabase, // Couldn't write the document to database: [{0}]
   server_couldntWriteEssenitalDocuments, // Couldn't write essential documents
   server_couldntWriteInfoOnemliToDb, // Could not write server_info_onemli to the Db!
   server_databaseisnotempty, // Restore operation into non-empty database is not allowed: [{0}]
   server_databasenotfound, // Database not found: [{0}]
   server_dbNotEmptyButDoesntContainInfoOnemli, // Database is not empty but does not contain info_onemli!
   server_documentnotfoundindatabase, // Document not found in database: [{0}]
   server_doingRestoreBackup, // Backup restore is now being done, not possible to create new backups! Please wait until it finishes, due to the size of the database it may take from a few seconds to even a few hours
   server_error_invalidEmailAddress, // Invalid email address
   server_error_noSuchAccountWasFound, // No such account was found in the system!
   server_error_onlyAdminAccessIsAllowedForThisDatabase, // Only Admin access is allowed for this database
   server_error_youHaveNoActiveAccounts, // You have no active accounts!
   server_onlyAdminOfTheAccountCanDoThisOperation, // Only admin of the account can do this operation!
   server_pleaseUpdateYourAppToTheLatestVersion, // Please update your app to the latest version
   server_questioncreatenewdatabase, // Couchdb server reported that the specified database does not exists; create the database?
   server_restoreBackup_backupType_full, // full
   server_restoreBackup_backupType_withoutDraftAndTuckedawayTxs, // without draft and tucked away txs
   server_restoreBackup_couldntWriteDataToDb, // Couldn't write data to db
   server_restoreBackup_couldntWriteDesignDocsToDb, // Couldn't write desing docs to db
   server_restoreBackup_dataIsBeingWrittenToDb, // Data is being written to db ...
   server_restoreBackup_failedToWriteBackupToFile, // Failed to write backup to file: {0}, stack trace:{1}
   server_restoreBackup_nowCreatingBackup, // Now creating backup, please wait...
   server_restoreBackup_ordinalOfPartConverted, // Part {0} converted ...
   server_restoreBackup_ordinalOfPartRead, // Part {0} read ...
   server_restoreBackup_ordinalOfPartRestored, // Part {0} was restored
   server_restoreBackup_successfullyCreatedBackup, // Successfully created backup!
   server_restoreBackup_template_readSinceThisPartNumberIsThat, // read since this part number is that : {0}
   server_restoreBackup_thereWereErrorsDuringRestoreCouldntComplete, // There were errors during restore couldn't complete
   server_restoreBackup_totalNumberOfParts, // Total number of parts: {0}
   server_restoreFromBackup_allFileShouldOfTypeJson, // All file should of type json: [{0}]
   server_restoreFromBackup_zipFileShouldContainAtLeaset2files, // Zip file should contain at least 2 files (1 document json file and 1 design document files)
   server_restoreFromBackup_zipHasToHave1infoOnemli, // Zip should have 1 info_onemli::* file!
   server_tryingtoconnecttodatabase, // Trying to connect Database: {0}, Uri:{1}
   serviceObjectTitle_book, // Book
   serviceObjectTitle_currency, // Currency
   serviceObjectTitle_infoOnemli, // Info Onemli
   serviceObjectTitle_measureUnit, // Measure Unit
   serviceObjectTitle_printer, // Printer
   serviceObjectTitle_settingsGlobal, // Global Settings
   serviceObjectTitle_specialReport, // Special Report
   serviceObjectTitle_user, // User
   serviceObjectTitle_warehouse, // Warehouse
   signature_ofCustomer, // Signature of the customer
   signature_ofEmployee, // Signature of the employee
   skuExtender_parentSkuHasToBeOfThisType, // Parent SKU has to be of this type
   /// <summary>
   /// The measure-unit ordinals start at 00 for the main measure, so ordinal_01 is the 2nd measure
   /// and ordinal_11 is the 12th.
   /// </summary>
   skuMeasureUnit_ordinal_00, // Main
   skuMeasureUnit_ordinal_01, // 2nd
   skuMeasureUnit_ordinal_02, // 3rd
   skuMeasureUnit_ordinal_03, // 4th
   skuMeasureUnit_ordinal_04, // 5th
   skuMeasureUnit_ordinal_05, // 6th
   skuMeasureUnit_ordinal_06, // 7th
   skuMeasureUnit_ordinal_07, // 8th
   skuMeasureUnit_ordinal_08, // 9th
   skuMeasureUnit_ordinal_09, // 10th
   skuMeasureUnit_ordinal_10, // 11th
   skuMeasureUnit_ordinal_11, // 12th
   skuProductStock_currentStock_generally, // Current Stock
   skuProductStock_dateBasedStock, // Date Based Stock
   sqliteServer_action_doChangePassword, // Change the Password...
   sqliteServer_action_doCompactDb, // Compact the Database
   sqliteServer_action_doCreateNewDb, // Create a New Database...
   sqliteServer_action_doDeleteDb, // Delete the Database...
   sqliteServer_action_doStartReplication, // Start/Stop Replication
   sqliteServer_batchSizeForReplication, // Batch Size For Replication
   sqliteServer_error_documentNotFound, // Document not found
   sqliteServer_error_nonExistentDb, // Db does not exist
   sqliteServer_error_noReplicatorSettingFoundForThisDatabase, // No replicator setting was found for this database!
   sqliteServer_failedToCompactDb, // Failed to compact database
   sqliteServer_failedToCreateNewDb, // Failed to create a new database!
   sqliteServer_failedToDeleteDb, // Failed to delete database
   sqliteServer_localServerSettings_generally, // Local Server Settings
   sqliteServer_nowReplicating, // Now replicating, please wait...
   sqliteServer_qst_compactThisDb, // Compact the database - shrink size of db files (db rebuild operation)?
   sqliteServer_qst_deleteThisDb, // Delete this database?
   sqliteServer_replicator_couchDatabaseUrl, // Couchdb database url
   sqliteServer_replicator_errorDbNameIsBlank, // Db name is blank!
   sqliteServer_replicator_errorIncorrectUrl, // Incorrect url: [{0}]
   sqliteServer_replicator_errorUrlShouldStartWith, // Url has to start with one of these: [{0}]
   sqliteServer_replicator_generally, // Replicator
   sqliteServer_replicator_nowPullingData, // Now pulling data from the database, please wait...
   sqliteServer_replicator_nowPushingData, // Now pushing data to the database, please wait...
   sqliteServer_replicator_optionDoPullData, // Pull data (db -> server) after establishing connection
   sqliteServer_replicator_optionDoPushData, // Push data (server -> db) after establishing connection
   sqliteServer_replicator_optionDoReportJobStatus, // Report job status (every seconds, 0 = no)
   sqliteServer_successfullyCompactedDb, // Successfully compated the database.
   sqliteServer_successfullyCompletedReplicationProcess, // Successfully completed replication process
   sqliteServer_successfullyCreatedNewDb, // Successfully created a new database!
   sqliteServer_successfullyDeletedDb, // Successfully deleted the database file!
   summingOfRows_withoutSumming, // Without Summing Them
   summingOfRows_withSumming, // With Summing Them
   suspicious_tx_action_tryRestoreFromTheExternalArchive, // Try Restoring This Transaction from the External Archive (Entire Envelope)
   suspicious_tx_action_tryRestoreFromTheInternalArchive_appNativeEvent, // Try Restoring This Transaction from the Internal Archive (Native Event of the App)
   suspicious_tx_currentEnvelopeContainsDuplicateCustomers, // Current envelope contains duplicate customers for first customer/book
   suspicious_tx_currentEnvelopeIsNull, // Current envelope is null!
   suspicious_tx_date_ownDateAndCreationDatesDoNotMatch_forCashTx, // Cash transaction's creation date and its own date do not match!
   suspicious_tx_date_ownDateAndCreationDatesDoNotMatch_forInvoice, // Invoice's creation date and its own date do not match!
   suspicious_tx_date_ownDateAndCreationDatesDoNotMatch_generally, // Own date and creation dates do not match!
   suspicious_tx_date_ownDateAndVoidedDatesDoNotMatch_forCashTx, // Cash transaction's own date and invalidate date do not match!
   suspicious_tx_date_ownDateAndVoidedDatesDoNotMatch_forInvoice, // Invoice's own date and invalidate date do not match!
   suspicious_tx_date_ownDateAndVoidedDatesDoNotMatch_generally, // Own date and valid date do not match!
   suspicious_tx_deletedOrUnrecognizedDoc, // This Document Has Been Either Deleted or It Is Unrecognized: {0}
   suspicious_tx_envelopesContainMoreThanOneCashTxs, // enTorrizoWriting(Envelopes contain more than one cash Txs) : Envelopes contain more than one cash Txs!
   suspicious_tx_error_canNotRestoreAsNoArchiveSourceFound, // Can not restore, as no archive source found!
   suspicious_tx_generalArchive_generally, // General Archive
   /// <summary>
   /// This takes five arguments, {0} through {4}, with the Id last. Each index in a translation
   /// must stay bound to its original argument.
   /// </summary>
   suspicious_tx_intoTheThinAir_vanishedInvoice, // Into The Thin Air: SALE {0} '{1}' QTY {2} '{3}' (Id={4})
   suspicious_tx_intoTheThinAir_vanishedLineItem, // Into The Thin Air: SALE '{0}' QTY {1} '{2}' (Id={3})
   suspicious_tx_mostCertainlyThisWasTamperedWithNotPossibleByItself, // Most certainly, this was tampered with!, Operation not possible by itself!
   suspicious_tx_originalAndCurrentEnvelopesAreNotOfSameTypeOneIsInvoiceOtherIsCashTx, // Original and current envelopes are not of same type: one is invoice, other is cash tx
   suspicious_tx_originalAndCurrentEnvelopesHaveDifferentNumberOfCashTxs, // Original and current envelopes have different number of cash txs
   suspicious_tx_originalEnvelopeContainsDuplicateCustomers, // Original envelope contains duplicate customers for first customer/book
   suspicious_tx_originalEnvelopeIsNull, // Current envelope is null!
   suspicious_tx_outOfTheAir_newInvoice, // 'out of the thin air: newInvoice'
   suspicious_tx_outOfTheAir_newLineItem, // 'Out of the Thin Air: newLineItem'
   suspicious_tx_sumByLineItemsShouldBe, // Sum by line items should be {0}
   suspicious_tx_thisStatusWasNotRecognized, // Status of this tx was not recognized!
   suspicious_tx_validStatusButCopyOfObjIsMissing, // valid status but copy of obj is missing
   suspicious_tx_voidedButCopyIsMissing, // voided but copy is missing
   suspicious_tx_voidedOneWasTamperedWith, // { Voiding Transaction Was Tampered With } -tx.invalidated = {0} -tx.ownDate = {1}
   suspicious_tx_wasTamparedWith, //  'Transaction' was tampered with!
   /// <summary>
   /// The text mixes placeholders with angle-bracket tags, so a translation must keep both the tags
   /// and the three placeholder indices.
   /// </summary>
   templateFor_skuCount_auxMeasureAndOverInMainMeasure, // {0} <AUX> and {1} <mainMeasureName> {2}</mainMeasureName>
   templateFor_skuCount_onlyInOneMeasure, // {0} <mainMeasureName>{1}</mainMeasureName>
   time_endHour, // End Hour
   time_startHour, // Start Hour
   time_timeOfEvent, // Time of the Event
   timeZone_currentTimeZoneIs, // Current Time Zone is
   timeZone_qstContinueWithThisTimeZone, // Continue with this Time Zone?
   total_generally, // Total
   totalMoney_amountOfDifference, // Amount of Difference
   totalMoney_generallyTotalMoney, // Total Money
   totalMoney_inMoneyTotal, // Total in Money
   totalMoney_originalAmount, // Original Amount
   totalMoney_sumWithoutDiscount, // Sum without Discount
   touchScreenInvoice_config_buttonHeight, // Button Height
   touchScreenInvoice_config_buttonWidth, // Button Width
   touchScreenInvoice_config_panelsTotalWidth, // Total Width of All Panels
   touchScreenInvoice_config_specialCodesPanelHeight, // Special Codes Panel Height
   touchScreenInvoice_config_uiTitle, // UI Configuration
   transaction_crud_byWhom, // By Whom
   transaction_crud_fromWhichDb, // From Which Db?
   transaction_crud_fromWhichDevice, // From Which Device?
   transaction_crud_voidedByWhom, // By Whom
   transaction_displaystatus_notYetSaved, // Not Yet Saved
   transaction_displaystatus_valid, // Valid
   transaction_displaystatus_voided, // Voided
   transaction_numberOfReceiptsForAutoPrint, // Number of Receipts for Auto Print
   transaction_option_sendSmsToCustomerWhenAddingNewTransaction, // Send SMS to the Counterparty When New Txs is Added
   transaction_option_sendSmsToThese, // Send SMS to These
   tuckedAwayInvoice_excel_importError_invoiceHasToHaveAtLeast1sku, // Invoice has to have at least 1 sku
   tuckedAwayInvoice_excel_importError_measureOfSkuWasNotRecognized, // Measure {0} of SKU {1} was not recognized
   tuckedAwayInvoice_excel_importError_skuWasNotRecognized, // SKU {0} {1} was not recognized
   tuckedAwayInvoice_excel_importError_thereShouldBeOnly1rowPerSku, // There should be only 1 row per SKU {0} {1}
   tuckedAwayInvoice_excel_label_codeOfCustomer, // Code of Customer
   tuckedAwayInvoice_excel_label_description, // Description
   tutorial_txType_booksMoneyAmountDecreases, // Amount of money in books decreases
   tutorial_txType_booksMoneyAmountIncreases, // Amount of money in books increases
   tutorial_txType_customersCreditIncreasesOrDebtDecreases, // Customers Credit Increases And Debt Decreases
   tutorial_txType_customersDebtIncreasesOrCreditDecreases, // Customers Debt Increases And Credit Decreases
   tutorial_txType_productAmountInWharehouseDecreases, // Sku amount in wharehouse decreases
   tutorial_txType_productAmountInWharehouseIncreases, // Sku amount in wharehouse increases
   tutorial_txTypeCashTx_sample_bookToBookTransfer, // Transfer between own books
   tutorial_txTypeCashTx_sample_customerToCustomerTransfer, // Transfer between Counterparty and/or own books
   tutorial_txTypeCashTx_sample_inbound_deposit, // Cash deposit to the cash register
   tutorial_txTypeCashTx_sample_inbound_loan, // Taking a loan
   tutorial_txTypeCashTx_sample_inbound_other, // Other inbound cash transaction
   tutorial_txTypeCashTx_sample_inbound_payment, // Money received from a Counterparty
   tutorial_txTypeCashTx_sample_inboundInvoicePriceChanged_cheapened, // Alacağımız Mal/Hizmet Bedeli Ucuzladı (Vs)
   tutorial_txTypeCashTx_sample_inboundInvoicePriceChanged_priceIncreased, // Alacağımız Mal/Hizmet Bedeli Pahalandı (Vs)
   tutorial_txTypeCashTx_sample_initialBalance_credit, // Alacak (Verecek) Açılış
   tutorial_txTypeCashTx_sample_initialBalance_debt, // Borçlu (Alacaklı) Olduğumuz Açılış
   tutorial_txTypeCashTx_sample_outbound_expense, // Harcama
   tutorial_txTypeCashTx_sample_outbound_loan, // Borç Verme
   tutorial_txTypeCashTx_sample_outbound_other, // Diğer Giden Nakit Hareketi
   tutorial_txTypeCashTx_sample_outbound_payment, // Borç Ödemesi (Cari Hesaptan Kasadan ya da Kasadan)
   tutorial_txTypeCashTx_sample_outboundInvoicePriceChanged_cheapened, // Verecek Mal/Hizmet Bedeli Ucuzladı
   tutorial_txTypeCashTx_sample_outboundInvoicePriceChanged_priceIncreased, // Verecek Mal/Hizmet Bedeli Pahalandı
   tutorial_txTypeCashTx_sample_service_provided, // Mal/Hizmet Satış/Verme Bedelinin Tahsilatı
   tutorial_txTypeCashTx_sample_service_received, // Mal/Hizmet Alış/Alma Bedelinin Ödenmesi
   tutorial_txTypeInvoice_inbound_other, // Diğer Giden Mal Hizmet
   tutorial_txTypeInvoice_inbound_purchase, // Malzeme Alma
   tutorial_txTypeInvoice_inbound_return, // Sattığımız Mal/Hizmetin İade Alınması
   tutorial_txTypeInvoice_outbound_expense, // Harcama İrsaliyesi - Fatura
   tutorial_txTypeInvoice_outbound_other, // Diğer Gelen Mal Hizmet
   tutorial_txTypeInvoice_outbound_return, // Aldığımız Mal/Hizmetin İade Edilmesi
   tutorial_txTypeInvoice_outbound_sale, // Mal/Hizmet Satışı
   tutorial_txTypeInvoice_warehouseToWarehouseTransfer, // İki Deposu Arasında Ticari Transfer
   type_cashtx_bookToBookTransfer_full, // Transfer Between Own Books
   type_cashtx_bookToBookTransfer_short, // B/W Own Books
   type_cashtx_customerToCustomerTransfer_full, // Transfer Between Counterparties
   type_cashtx_customerToCustomerTransfer_short, // C/P -> C/P
   type_cashtx_inbound_all, // Received Cash Txs
   type_cashtx_inbound_deposit_full, // Cash Deposit to the Cash Register
   type_cashtx_inbound_deposit_short, // Deposit
   type_cashtx_inbound_loan_full, // Taking a Loan
   type_cashtx_inbound_loan_short, // Taking a Loan
   type_cashtx_inbound_other_full, // Other Cash Transaction
   type_cashtx_inbound_other_short, // Other
   type_cashtx_inbound_payment_full, // Money Received from a Counterparty
   type_cashtx_inbound_payment_short, // Received
   type_cashtx_inboundInvoicePriceChanged_all, // Invoice Price is Reduced
   type_cashtx_inboundInvoicePriceChanged_cheapened_full, // Decrease Amount of Invoice Total
   type_cashtx_inboundInvoicePriceChanged_cheapened_short, // Cheap'd
   type_cashtx_inboundInvoicePriceChanged_priceIncreased_full, // Increase Amount of Invoice Total
   type_cashtx_inboundInvoicePriceChanged_priceIncreased_short, // Pricey'd
   type_cashtx_initialBalance_all, // Initial Balance
   type_cashtx_initialBalance_credit_full, // Initial Balance Being Credit to Counterparty
   type_cashtx_initialBalance_credit_short, // Credit to Counterparty
   type_cashtx_initialBalance_debt_full, // Initial Balance Being Debt to Counterparty
   type_cashtx_initialBalance_debt_short, // Debt to Counterparty
   type_cashtx_outbound_all, // Paid Cash Transactions
   type_cashtx_outbound_expense_full, // Expense
   type_cashtx_outbound_expense_short, // Expense
   type_cashtx_outbound_loan_full, // Lending
   type_cashtx_outbound_loan_short, // Lending
   type_cashtx_outbound_other_full, // Other Cash Transaction
   type_cashtx_outbound_other_short, // Other
   type_cashtx_outbound_payment_full, // Payment (to Counterparty)
   type_cashtx_outbound_payment_short, // Payment
   type_cashtx_outboundInvoicePriceChanged_all, // Decrease Amount : Will Make Us Pay More
   type_cashtx_outboundInvoicePriceChanged_cheapened_full, // Decrease Amount of Invoice Total
   type_cashtx_outboundInvoicePriceChanged_cheapened_short, // Cheap'd
   type_cashtx_outboundInvoicePriceChanged_priceIncreased_full, // Increase Amount of Invoice Total
   type_cashtx_outboundInvoicePriceChanged_priceIncreased_short, // Pricey'd
   type_cashtx_service_all, // Payment of Invoices
   type_cashtx_service_provided_full, // Payment of Sale
   type_cashtx_service_provided_short, // Payment of Sale
   type_cashtx_service_received_full, // Payment of Purchase
   type_cashtx_service_received_short, // Payment of Purchase
   type_invoice_inbound_all, // Inbound Invoices
   type_invoice_inbound_other_full, // Other Inbound Invoice
   type_invoice_inbound_other_short, // Inbound
   type_invoice_inbound_purchase_full, // Purchase
   type_invoice_inbound_purchase_short, // Purchase
   type_invoice_inbound_return_full, // Return of Purchase
   type_invoice_inbound_return_short, // Return of Purchase
   type_invoice_outbound_all, // Outbound Invoices
   type_invoice_outbound_expense_full, // Expense
   type_invoice_outbound_expense_short, // Expense
   type_invoice_outbound_other_full, // Other Outbound Invoice
   type_invoice_outbound_other_short, // Outbound
   type_invoice_outbound_return_full, // Return of Expense
   type_invoice_outbound_return_short, // Return of Expense
   type_invoice_outbound_sale_full, // Sale
   type_invoice_outbound_sale_short, // Sale
   type_invoice_warehouseToWarehouseTransfer_full, // Warehouse To Warehouse Transfer
   type_invoice_warehouseToWarehouseTransfer_short, // W/H To W/H
   typeOfSkuProduct_manufactured, // Manufactured SKU
   typeOfSkuProduct_ordinarySku, // Ordinary SKU
   typeOfSkuProduct_service, // Service SKU
   typeOfSkuProduct_skuGroup, // Group of SKU's
   ui_app_cashTxs_generally, // Cash Transactions
   ui_app_changePassword, // Change Password
   ui_app_definitionCards_books, // Books
   ui_app_definitionCards_currencies, // Currencies
   ui_app_definitionCards_customers, // Counterparty Directory
   ui_app_definitionCards_discounts, // Discounts
   ui_app_definitionCards_divisionsOfCompany, // Company Divisions
   ui_app_definitionCards_employees, // Employee Directory
   ui_app_definitionCards_generally, // Definition Cards (Directories)
   ui_app_definitionCards_measureUnits, // Measure Units
   ui_app_definitionCards_printers, // Printers
   ui_app_definitionCards_promosSkuProduct, // Promos (Direcory)
   ui_app_definitionCards_users, // User Directory
   ui_app_definitionCards_warehouses, // Warehouse Directory
   ui_app_error_pleaseFirstCloseAllThePartsOfTheApp, // Invalid Operation, Please First Close All the Parts of the App
   ui_app_error_youHaveNoPermissionForThisPartOfTheApp, // Sorry, you don't have permission for this part of the app (Write to system administrator for permission)
   ui_app_invoices_groupInvoices, // Group Invoices
   ui_app_other_accountAdminTask, // Admin Task for an Account
   ui_app_other_bulkEditOfCounteragents, // Bulk Edit of Counterparties
   ui_app_other_bulkEditOfSkuProducts, // Bulk Edit of Sku Products
   ui_app_other_commandToPrepareSkuProducts, // Command to Prepare Sku Products
   ui_app_other_exportDbForExternalReportEnginesIntegration, // Export Db for External Report Engines Integration
   ui_app_other_httpServer, // Http Server
   ui_app_other_reviseLocks, // Revise Locks
   ui_app_other_unlockLicenseKeyForPeriod, // Unlock License Key for Period
   ui_app_report_auditOfAppEvents, // Events
   ui_app_report_currency_exchangeRateChangeHistory, // Exchange Rate Change History
   ui_app_report_currentGeneralBalance, // Current General Balance
   ui_app_report_customers_balancesOfMultipleCustomers, // Multiple Customer Balances Held With Same Customer
   ui_app_report_customers_overduePayments, // Overdue Debts
   ui_app_report_customers_remaindersOfSkusThatCameFromCustomer, // Remainders of Sku's That Came from Counterparty
   ui_app_report_customers_transactionsOfSingleCustomer, // Transactions of Single Customer
   ui_app_report_iAmHereOnMapNow, // I Am Here On Map Now
   ui_app_report_money_flowOfMoney, // Flow of Money
   ui_app_report_money_moneyFlowOfSingleBook, // Flow of Money of Single Book
   ui_app_report_priceLabel_advancedPriceLabelDesigner, // Price tag designer (xls based)
   ui_app_report_priceLabel_basicPriceLabel, // Price label
   ui_app_report_profitLoss_byInvoice, // Profit of Invoice
   ui_app_report_profitLoss_bySkuProduct, // Profit of SKU
   ui_app_report_resultOfSingleDay, // Result of Single Day
   ui_app_report_salesAndExpenses, // Sales and Expenses
   ui_app_report_skuProduct_compareStocksOfProducts, // Compare Remainders
   ui_app_report_skuProduct_decreasedStock, // Decreased Stock
   ui_app_report_skuProduct_expiryDates, // Expiry Dates
   ui_app_report_skuProduct_flowOfSingleSkuProduct, // Flow of Single Product
   ui_app_report_skuProduct_listOfDraftInvoices, // List of Drafts
   ui_app_report_skuProduct_listOfInvoices, // List of Invoices
   ui_app_report_skuProduct_productFlow, // Product Flow
   ui_app_report_skuProduct_stockRemainderOfProducts, // Remainders of Products
   ui_frm_book_action_doTransferMoneyFromBooksToBeSelectedToTheBookAbove, // Do Transfer Money from Books to Be Selected to the Book Above
   ui_frm_book_error_bulkMoneyTransferIsOnlyAllowedForBooksWithSameCurrency, // Bulk Money Transfer is Only Allowed for Books With Same Currency
   ui_frm_book_error_changingModifyingOfCurrencyOfBookIsNotPossible, // Changing/Modifying of Currency of Book is Not Possible, You Have to Be Able to See Money Balance of Books and Have Management Level Permission for This Operation!
   ui_frm_book_error_currencyOfBookIsMandatory, // Currency of Book is Mandatory
   ui_frm_book_error_forThisOperationThese2permissionsAreRequired, // For This Operation These 2 Permissions are Required: Modify Book and See Money Amounts in Books
   ui_frm_book_error_notEnoughMoneyInSourceBooks, // Not Enough Money in Source Books
   ui_frm_book_error_numberOfSourceBooksFailedToTransferMoneyFrom, // Number of sourcebooks failed to transfer money from = {0}
   ui_frm_book_error_specifySourceBooksForBulkMoneyTransfer, // Specify source books for bulk money transfer
   ui_frm_book_error_specifyTargetBookForBulkMoneyTransfer, // Specify the target book for bulk money transfer
   ui_frm_book_groupOfTheBook, // Group of the Book
   ui_frm_book_maxDebtLimitOfTheBookForInvoice, // Max. Debt Limit of the Book for Invoice
   ui_frm_book_msg_bulkTransferOfMoneySucceeded, // Bulk Transfer of Money Succeeded
   ui_frm_book_qst_howMuchMoneyDoesItHave, // How Much Money Does it Have?
   ui_frm_cashTx_error_existingCashTxCanNotBeChangedAndAddedAsNewTx, // Existing Transaction can not be changed and added as a New Transaction!
   ui_frm_cashTx_error_operationalExpenseCanNotBeMarkedAsInvoidIndependentlyOfMainTransaction, // Operational Expense Can not be Marked as Invalid Independently of Main Transaction!
   ui_frm_cashTx_error_partialOrFullPaymentOfInvoiceCanNotBeMarkedAsInvoidIndependentlyOfIt, // Partial/Full Payment of Invoice Can not be Marked as Invalid Independently of it!
   ui_frm_cashTx_qst_doAddThisCashTx, // Do Add This Cash Transaction?
   ui_frm_cashTx_topUpTargetWithThisSum, // Top up Target with this Sum
   ui_frm_cashTxGroup_error_duplicateCustomerThereCanOnlyBe1independentTxAndOneTxPerInvoiceWithDateToCloseBy, // Duplicate Customer: There can only be 1 independent Tx and one Tx per invoice with Date to Close By
   ui_frm_cashTxGroup_error_groupTxsCanOnlyBeAddedOnce, // enTorrizoWriting(This operation can only be done once at a time, please close/abort previous ongoing operations) : Group Txs Can only be added once!
   ui_frm_cashTxGroup_error_maxThisNumberOfCustomersIsAllowed, // Max. {0} customers is allowed.
   ui_frm_cashTxGroup_error_unsavedTxsCanNotBeExportedToExcelFile, // Unsaved Transactions Can not be Exported to an Excel File!
   ui_frm_cashTxGroup_invoiceSumForReference, // Invoice Total (For Reference)
   ui_frm_cashTxGroup_qst_removeCustomersWithZeroSum, // Remove Customers with Zero Sum?
   ui_frm_cashTxGroup_searchForGroupInvoiceToGetCustomerList, // Search for Group Invoice to Get Counterparty List
   ui_frm_cashTxGroup_template_error_duplicateCustomerIsOnlyAllowedForThisTypeOfTx, // Duplicate Customer is only allowed for {0}!
   ui_frm_cashTxGroup_template_thisNumberOfTxsFailedToBeSaved, // {0} Transaction(s) Failed to Be Saved!
   ui_frm_counteragent_action_getGpsCoordinatesFromDraftInvoice, // Get GPS Coordinates From Draft Invoice
   ui_frm_counteragent_balanceAffectsGeneralBalance, // Balance Affects General Balance (Total)
   ui_frm_counteragent_balanceOfCustomerOnTheDefinitionCard, // Balance of Counterparty
   ui_frm_counteragent_barcodesOfTheCustomer, // Barcode of the Counterparty
   ui_frm_counteragent_classOfTheCustomer, // Class of the Counterparty*
   ui_frm_counteragent_classSample_catering, // Catering
   ui_frm_counteragent_classSample_fastfood, // Fast Food
   ui_frm_counteragent_classSample_grocery, // Grocery
   ui_frm_counteragent_classSample_hotel, // Hotel
   ui_frm_counteragent_classSample_hypermarket, // Hypermarket
   ui_frm_counteragent_classSample_leisureCenter, // Leisure Center
   ui_frm_counteragent_classSample_market, // Local Market
   ui_frm_counteragent_classSample_minimarket, // Minimarket
   ui_frm_counteragent_classSample_restaurantOrCafe, // Restaurant
   ui_frm_counteragent_classSample_sportsCenter, // Sports Center
   ui_frm_counteragent_classSample_supermarket, // Supermarket
   ui_frm_counteragent_customerHasToPayInCashWhenBuying, // Customer has to pay in cash when buying
   ui_frm_counteragent_gps_gpsCoordinateLimitsAreThis, // GPS coordinate limits are: latitude -180..180, longitude -90..90
   ui_frm_counteragent_gps_gpsCoordinatesInfoForMap, // GPS Coordinates (for Google Maps)
   ui_frm_counteragent_gps_latitude, // Latitude
   ui_frm_counteragent_gps_longitude, // Longitude
   ui_frm_counteragent_maximumDebtLimit, // Maximum Debt Limit
   ui_frm_counteragent_qst_daysBeforeDebtBecomesOverdue, // Days before balance to become an overdue debt
   ui_frm_counteragent_receiptPrinterOfTheCustomer, // Receipt Printer of the Counterparty
   ui_frm_counteragent_regionOfTheCustomer, // Region of the Counterparty
   ui_frm_counteragent_sequenceOrdinalOnTheRoute, // Sequence/Ordinal of Customer on the Route
   ui_frm_discount_allowForTheseSkuProducts, // Allow for These SKU's
   ui_frm_discount_decimalPlacesForPercentageDiscounts, // ui frm discount decimal places for percentage discounts
   ui_frm_discount_discountDatePeriod, // Discount Date Period
   ui_frm_discount_forbidForTheseSkuProducts, // Forbid for These SKU's
   ui_frm_discount_qst_discountedPriceShouldBe, // Discounted Price Should Be {0}%
   ui_frm_importExport_action_doGenerateAndAssignCodes, // Generate and Assign Codes
   /// <summary>
   /// {0} is filled with a number to suggest a generated code, for example "OLIVE #1".
   /// </summary>
   ui_frm_importExport_action_doGenerateAndAssignSkuProductCodes, // If You Wish, "OLIVE #{0}"
   ui_frm_importExport_error_bookNamesForTheInitialCustomerBalancesCanNotBeBlank, // Book name(s) for the initial customer balances can not be blank!
   ui_frm_importExport_error_nameMainAndAdditionalMeasaureShouldNotBeSame, // Name of main/additional measaure should not be same
   ui_frm_importExport_error_nameOfAdditionalMeasaureUnitCanNotBeBlank, // Name of additional measaure unit can not be blank!
   ui_frm_importExport_error_nameOfMainMeasaureUnitCanNotBeBlank, // Name of main measaure unit can not be blank!
   ui_frm_importExport_error_noneOfTheCustomerCodesShouldBeBlank, // None of the customer codes should be blank!
   ui_frm_importExport_error_noneOfTheCustomerNamesShouldBeBlank, // None of the customer names should be blank!
   ui_frm_importExport_error_numberOfFailedToBeAddedCustomers, // Number of Customers Failed to Be Added = {0}
   ui_frm_importExport_error_numberOfFailedToBeAddedSkuProducts, // Number of SKU Products Failed to Be Added = {0}
   ui_frm_importExport_error_ratioOfAdditionalMeasureShouldBeGreaterThanZero, // Ratio of additional measure should be greater than 0
   ui_frm_importExport_error_someSkuProductsHaveNoMeasurePleaseSpecify, // Some SKU's have no measure, please specify!
   ui_frm_importExport_msg_appNeedsToCreateMissingCurrenciesBeforeContinuing, // App needs to create {0} missing currencies before continuing
   ui_frm_importExport_msg_appNeedsToCreateMissingMeasureUnitsBeforeContinuing, // App needs to create {0} missing measure units before continuing
   ui_frm_importExport_msg_numberOfCustomersAddedIsThis, // Number of Customers Successfully Added = {0}
   ui_frm_importExport_msg_numberOfSkuProductsAddedIsThis, // Number of SKU Products Successfully Added = {0}
   ui_frm_importExport_msg_pleaseImportSkuProductsFromFileAgain, // {0} measure units were created, please import SKU's from file again!
   ui_frm_importExport_msg_successfullyAddedAllTheCustomers, // Successfully Added All the Customers!
   ui_frm_importExport_msg_successfullyAddedAllTheSkuProducts, // Successfully Added All the SKU Products!
   ui_frm_importExport_noteFor_wasAutoCreatedDuringImport, // Was auto-created during import
   ui_frm_importExport_option_exportCustomersWithBalancesSummingInMainBook, // Export customers with balances summing in main book only
   ui_frm_importExport_option_exportCustomersWithFinalBalance, // Export customers with final balance
   ui_frm_invoice_convertPricesTo_4thPrice, // Now you have no permission to sell SKU's cheaper than main purchase price! Should we adjust prices to main 4th price?
   ui_frm_invoice_convertPricesTo_mainPurchasePrice, // Now you have no permission to sell SKU's cheaper than main purchase price! Should we adjust prices to main purchase price?
   ui_frm_invoice_convertPricesTo_mainSalePrice, // Now you have no permission to sell SKU's cheaper than main sale price! Should we adjust prices to main sale price?
   ui_frm_invoice_convertPricesTo_minimumSalePrice, // Now you have no permission to sell SKU's cheaper than minimum sale price! Should we adjust prices to minimum sale price?
   ui_frm_invoice_error_canNotPrintBlankInvoice, // Can not print blank invoice!
   ui_frm_invoice_error_couldNotReadSomeOfTheInvoices, // Could Not Read Some of the Invoices
   ui_frm_invoice_error_couldNotSaveAllOfTheDraftInvoices, // Could Not Save All the Draft Invoices
   ui_frm_invoice_error_receivedSumHasToBeGreaterThanZero, // enTorrizoWriting(ReceivedSumHasToBeGreaterThanZero) : Received sum has to be greater than 0
   ui_frm_invoice_error_skuProductCompositionsAreEmptyBlank, // SKU product compositions are empty/blank!
   ui_frm_invoice_error_theseSkuProductsCanOnlyBeSoldForCash, // These SKU Products Can Only be Sold for Cash
   ui_frm_invoice_error_thisCustomersHasToPayInCash, // This customer's has to pay in cash
   ui_frm_invoice_error_thisCustomersPaymentCanNotBeInCash, // This customer has debt limit for buying on credit regardless the "customer has to pay in cash when buying" condition (debt limit overflow) and may not pay in cash, its not permitted!
   ui_frm_invoice_error_youCanNotSellToCustomersWhoExceededTheirDebtLimit, // You Can Not Sell to Counterparties who Exceeded their Debt Limit!
   ui_frm_invoice_error_youHaveNoPermissionToRemoveLineItemsFromInvoices, // You Have no Permission to Remove Line Items From Invoices
   ui_frm_invoice_error_youHaveNoPermissionToSelectCustomerManually, // You Have no Permission to Select Counterparty Manually!
   ui_frm_invoice_error_youHaveNoPermissionToSelectSkuProductManually, // You Have no Permission to Select SKU/Product Manually!
   ui_frm_invoice_excel_amountPaidByCustomerOnDate, // Amount paid by customer on {0}
   ui_frm_invoice_excel_error_failedToReadPriceCorrectly, // Failed to read the price correctly
   ui_frm_invoice_excel_error_failedToReadQuantityCorrectly, // Failed to read the quantity correctly
   ui_frm_invoice_excel_onDateOverduePayment, // On {0} Overdue Payment
   ui_frm_invoice_excel_resultBalanceOfCustomer, // result balance of the customer
   ui_frm_invoice_lineItem_doOpenTheSkuDefinitionCard, // SKU Definition Card...
   ui_frm_invoice_lineItem_doShowSkusProperties, // Tag: "Special ID"
   ui_frm_invoice_msg_invoiceWasReadFromExcelFile, // Invoice was successfully read from excel file
   ui_frm_invoice_msg_nowCreatingDraftInvoicesAccordingToSkuProductCompositions, // Now creating draft invoices according to sku product compositions
   ui_frm_invoice_numberOfPromos_generally, // Number of Promos
   ui_frm_invoice_option_autoPromoOnSaleInvoiceSaving, // Automatically Apply Promos If Any on Sale Invoice Saving
   ui_frm_invoice_option_error_partialPaymentAmountHasToBeLessThanSumOfInvoice, // Partial payment amount has to be less than sum of invoice!
   ui_frm_invoice_option_pricesShouldChangeInAccordanceWithCustomerAndInvoiceType, // Prices should change in accordance with customer and invoice type
   ui_frm_invoice_qst_continueWithSavingInvoicesAnyway, // Continue with Saving the Invoices Anyway?
   ui_frm_invoice_qst_doAddThisInvoice, // Do Add This Invoice?
   ui_frm_invoice_qst_whichPromotionsAreToBeGiven, // Which Promotions Are to be Given?
   ui_frm_invoice_showHide_colorForCommandToPrepareSkuProduct, // Color for Command to Prepare SKU Product
   ui_frm_invoice_showHide_numberOfReceiptCopies, // Number of Receipt Copies
   ui_frm_invoice_showHide_searchByQrCode_forNormalBarcodeUseCase, // (Selects/Adds Code, you can then select Type of Invoice and Save the Invoice)
   ui_frm_invoice_showHide_searchByQrCode_forPreviewing, // (Without selecting a code, opens preview)
   ui_frm_invoice_showHide_searchForSkuProductByBarcode, // Search for SKU Product by Barcode (F11)
   ui_frm_invoice_showHide_searchForSkuProductByNameCode, // Search for SKU Product by Name/Code (F10)
   ui_frm_invoice_tooltip_changeTheBehaviorOfInvoice, // Settings of This Invoice
   ui_frm_invoice_tooltip_templateDataInfoForExcelExport, // placeholders of the Command "Write to an Excel File"
   ui_frm_invoice_tooltip_totalCountOfTheSkuProducts, // Total count of the SKU Products
   ui_frm_invoice_warning_debtLimitForThisBookIs, // Max. debt limit for the book {0} is
   ui_frm_invoice_warning_debtOnThisBookIsAlready, // Money amount on the book {0} is already
   /// <summary>
   /// The three placeholders are, in order, the book, the attempted debt and the overflow amount.
   /// </summary>
   ui_frm_invoice_warning_youAreTryingToMakeDebtOnThisBook, // You are trying to make debt on the book {0} = {1}, debt limit overflow by {2}
   ui_frm_priceLabel_descriptionOfFilesForLabelTemplates, // Description of files for label templates
   ui_frm_priceLabel_error_canNotFitAnythingOnThisPage, // Can not fit anything on this page!
   ui_frm_priceLabel_error_failedToLoadTemplateAsItWasCreatedInNewerVersionOfApp, // Failed to load template as it was created in newer version of app!
   ui_frm_priceLabel_error_failedToLoadTemplateFromFile, // Failed to load template from file!
   ui_frm_priceLabel_error_forPrintAtLeast10mmHeightMarginsAreNeeded, // For print at least 10 mm height margins are needed
   ui_frm_priceLabel_error_forPrintAtLeast10mmWidthMarginsAreNeeded, // For print at least 10 mm width margins are needed
   ui_frm_priceLabel_error_labelTemplateHasToContainAtLeastOneObject, // Label template has to contain at least one object!
   ui_frm_priceLabel_error_numberOfBlankItemsFromStartShouldBeLessThanThatCanFitOnPage, // Number of blank items from start should be less than that can fit on page!
   ui_frm_priceLabel_itemHeightInExcel, // @item_height@ : Height of an item from Excel file
   ui_frm_priceLabel_itemWidthInExcel, // @item_width@ : Width of an item from Excel file
   ui_frm_priceLabel_msg_priceTagWasSuccessfullyPrinted, // Price Tag was Successfully Printed!
   ui_frm_priceLabel_qstNumberOfItemsInSingleRow, // Number of Items in Single Row?
   ui_frm_priceLabel_skuProductsToPrintLabelsTagsFor, // SKU Products to Print Labels/Tags for
   ui_frm_priceLabel_unitPriceInAdditionalMeasure, // @uprice_addMeasure@ : Unit Price in Additional Measure
   ui_frm_priceLabel_unitPriceInMainMeasure, // @uprice_mainMeasure@ : Unit Price in Main Measure
   ui_frm_promo_allowForTheseBooks, // Allow for These Books
   ui_frm_promo_allowForTheseCustomers, // Allow for These Counterparties
   ui_frm_promo_allowForTheseUsers, // Allow for These Users
   ui_frm_promo_areAllowedAllBooks, // All Books are Allowed
   ui_frm_promo_areAllowedAllCustomers, // All Counterparties Are Allowed
   ui_frm_promo_areAllowedAllUsers, // All Users are Allowed
   ui_frm_promo_error_specifyAllowedForBooks, // Specify allowed for these books!
   ui_frm_promo_error_specifyAllowedForCustomers, // Specify allowed for these customers!
   ui_frm_promo_error_specifyAllowedForUsers, // Specify allowed for these users!
   ui_frm_promo_error_specifyProhibitedForBooks, // Specify prohibited for these books!
   ui_frm_promo_error_specifyProhibitedForCustomers, // Specify prohibited for these customers!
   ui_frm_promo_giveThesePromos_generally, // Give These Promos
   ui_frm_promo_if_qstForWhatSaleQuantity, // if sale quantity is
   ui_frm_promo_if_saleShouldBeAtLeast, // if sale is greater than or equal to
   ui_frm_promo_isNoProhibitionForBooks, // There is No Prohibition for Books
   ui_frm_promo_isNoProhibitionForCustomers, // there is no prohibition for customers
   ui_frm_promo_prohibitForTheseBooks, // Prohibit for These Books
   ui_frm_promo_prohibitForTheseCustomers, // Prohibit for These Counterparties
   /// <summary>
   /// {0} names the quantity, while {1} and {2} are the minimum and the maximum.
   /// </summary>
   ui_frm_promo_template_error_sumOfProductsShouldNotBeGreaterThan, // Sum of <<{0}>> should not be greater than: Minimum: <<{1}>>, Maximum: <<{2}>>
   ui_frm_promo_then_promoIncreasesInStepsOf, // then promo increases in steps of
   ui_frm_promo_then_quantityOfPromos, // then Quantity of promos
   ui_frm_reviseLock_createNewLock, // Create New Lock
   ui_frm_reviseLock_dateLocked, // Date Locked
   ui_frm_reviseLock_dateUnlocked, // Date Unlocked
   ui_frm_reviseLock_doUnlockLockTitle, // Unlock?
   ui_frm_reviseLock_effectiveTillDateIncluding, // Lock is Effective Till Date (Including)
   ui_frm_reviseLock_lockedByUser, // Locked by User
   ui_frm_reviseLock_lockIsEffectiveTillEndOfDate, // Lock is Effective Till End of Date
   ui_frm_reviseLock_lockReasonNoteShouldNotBeEmpty, // Lock Reason Change (Note Field) Should Not Be Empty
   ui_frm_reviseLock_pleaseProvideReasonNoteForUnlocking, // Please provide a reason in the note field for unlocking !
   ui_frm_reviseLock_reasonNoteIsMandatory, // Reason Note is Mandatory
   ui_frm_reviseLock_thisDateAlreadyHasAnActiveLock, // This Date Already Has an Active Lock!
   ui_frm_reviseLock_type_active, // Active
   ui_frm_reviseLock_type_inActive, // InActive
   ui_frm_reviseLock_unlockedByUser, // Unlocked by User
   ui_frm_setttingsGlobal_blackColorThresholdForLogoImage, // Black Color Threshold for Logo Image
   ui_frm_setttingsGlobal_commandUsedToOpenCashDrawerPluggedIntoReceiptPrinter, // Command used to Open Cash Drawer (Plugged into Receipt Printer)
   ui_frm_setttingsGlobal_denySelectingUserFromListWhenLoggingIn, // Deny Selecting User from the List when Logging In (Can Only Sign in by Writing Code of the User)
   ui_frm_setttingsGlobal_doNotCheckNegativeStockRemainderInInvoice, // Do not Check for Negative Stock Remainder in Invoice
   ui_frm_setttingsGlobal_error_mainWarehouseCanNotBePromoWarehouse, // Main warehouse can not be a promo warehouse
   ui_frm_setttingsGlobal_getPermittedPeriodFromTheComputerWhereDbLives_oneDayPermission, // Get Permitted Period from the Computer where Db Lives (One Day Permission for Now -1..+4)
   ui_frm_setttingsGlobal_getPermittedPeriodFromTheServer_oneDayPermission, // Get Permitted Period from the Server (One Day Permission for Now)
   ui_frm_setttingsGlobal_ifLogoIsSetDoPauseBetweenReceiptPrints, // If Logo is Set, Do Pause Between Receipt Prints
   ui_frm_setttingsGlobal_ifWarehouseHasOwnPromoWarehouseUseItForPromos, // If Warehouse has Own Promo Warehouse, Use it for Promos
   ui_frm_setttingsGlobal_inOutBoundInvoicesIfPriceDeltaOf1unitOfSkuInMainMeasureIsLessThanOrEqualToThisTreatPricesAsSame, // In/Out Bound Invoices: If Price Delta of 1 Unit of SKU in Main Measure is Less Than or Equal to This, Treat Prices as Same
   ui_frm_setttingsGlobal_lineItemsOfWarehouse2warehouseInvoiceShouldHaveMainSalePriceInsteadOfZero, // Line Items of Warehouse-To-Warehouse Invoice Should Have 'Main Sale Price' Instead of Zero
   ui_frm_setttingsGlobal_money_nameOfPenny, // Smallest Money Unit
   ui_frm_setttingsGlobal_money_qstSmallestPenny, // How Much Is the Smallest Penny?
   ui_frm_setttingsGlobal_permissions_allowUsingNonActiveStatusSkuProductsAndCounteragentsInTransactions, // Allow Using Non-Active Status SKU Product(s) and Counteragent(s) in Transactions
   ui_frm_setttingsGlobal_permissions_allowUsingNonActiveStatusSkuProductsInInvoice, // Allow Using Non-Active Status SKU Product(s) in Invoice
   ui_frm_setttingsGlobal_permissions_customersCanNotPayInCashWhenBuying, // Customers Can Not Pay in Cash When Buying!
   ui_frm_setttingsGlobal_permissions_customersThatHaveToBuyInCashCanBuyOnCreditIfTheyHaveEnoughCreditWeHaveEnoughDebt, // Customer that has to buy in cash can also buy on credit if they have enough credit on our end; or if we have enough debt, should we not check it?
   ui_frm_setttingsGlobal_permissions_fromToDate, // from-to
   ui_frm_setttingsGlobal_permissions_howManyDaysAfterInvoiceDateCanBeLastDateToCloseBy, // How many days after invoice date can be last date to close by?
   ui_frm_setttingsGlobal_permissions_productsCanBeSoldCheaperThanBuyingPrice, // Products Can Be Sold Cheaper Than Buying (Purchase) Price!
   ui_frm_setttingsGlobal_permissions_strictModeForAutoPromosDoNotAllowDuplicates, // Strict mode for auto promos: do not allow duplicates
   ui_frm_setttingsGlobal_permittedDateRangeForTransactions, // Permitted Date Range for Transactions
   ui_frm_setttingsGlobal_prefixForCodeTxtOf_customer, // "Prefix" for "Code Txt" of Counterparty
   ui_frm_setttingsGlobal_prefixForCodeTxtOf_skuProduct, // "Prefix" for "Code Txt" of SKU/Product
   ui_frm_setttingsGlobal_templateForQrCodeGenerationOfCustomersMapLocation, // Template for QR Code Generation of Customer's Map Location
   ui_frm_setttingsGlobal_whenPrintingOrExcelExportingTransactionsBalanceOfCustomerShouldBeSumOfAllPermittedBooks, // When Printing or Excel Exporting Transactions, Balance of the Counterparty Should Be Sum of All Permitted Books
   ui_frm_setttingsGlobal_whenSellingCheaperThanBuyingPriceTitle, // When Selling Cheaper
   ui_frm_setttingsLocal_cashDrawer_externalProgramForOpeningTheCashDrawer, // External Program for Opening the Cash Drawer
   ui_frm_setttingsLocal_cashDrawer_nameOfCashDrawer, // Name of Cash Drawer
   ui_frm_setttingsLocal_poleDisplaysNameOrPort, // Pole Displays Name or Port
   ui_frm_sku_stockCompare_actionCreateSingleDraftInvoiceByMergingDrafts, // Do Create Single Draft Invoice By merging Drafts
   ui_frm_sku_stockCompare_actionCreateSingleTuckedawayInvoiceByMergingTuckedaways, // Do Create Single Tucked Away Invoice By merging Tuckedaways
   ui_frm_sku_stockCompare_draftInvoiceForComparison, // Draft Invoice For Comparison
   ui_frm_sku_stockCompare_errorSpecifyAtLeastTwoInvoicesForMerging, // Specify at least two invoices for merging
   ui_frm_sku_stockCompare_failedToMergeInvoices, // Failed to merge invoices
   ui_frm_sku_stockCompare_optionCreateDraftInvoicesForDiffs, // Option: Create draft invoices for diffs
   ui_frm_sku_stockCompare_optionHideSkusWithMatchingRemainders, // Option: Hide SKU's with matching remainders
   ui_frm_sku_stockCompare_optionOnlyCompareSkusListedInInvoice, // Option: Only compare SKU's listed in invoice
   ui_frm_sku_stockCompare_qstCompareRemaindersForEndOfWhichDate, // Compare Stock Remainders For End of Which Date?
   ui_frm_sku_stockCompare_qtyNowExisting, // QTY Now Existing
   ui_frm_sku_stockCompare_qtyShouldBe, // QTY Should Be
   ui_frm_sku_stockCompare_successfullyMergedInvoices, // Successfully merged {0} invoices
   ui_frm_sku_stockCompare_tuckedawayInvoiceForComparison, // Tucked Away Invoice For Comparison
   ui_frm_sku_stockRemainder_canNotCreateInvoiceFromRemainderOfSeparateTransactions, // Can not create invoice from remainder of separate transactions
   ui_frm_sku_stockRemainder_couldNotFindAnySkuWIthNonZeroRemainder, // Could not find any SKU with non-zero remainder
   ui_frm_sku_stockRemainder_dateToCalculateDiffOrRemainders, // Date to calculate remainders/difference
   ui_frm_sku_stockRemainder_noteForDraftInvoiceFromSkusWithNegativeStockRemainder, // Draft invoice from SKU's that has negative stock remainder
   ui_frm_sku_stockRemainder_noteForDraftInvoiceFromSkusWithPositiveStockRemainder, // Draft invoice from SKU's that has positive stock remainder
   ui_frm_sku_stockRemainder_optionRemainderColumnsShouldComeFirst, // Option: Remainder columns should come first
   ui_frm_sku_stockRemainder_successfullyCreatedDraftInvoice, // enTorrizoWriting(Successfully Created Draft) : Successfully created draft invoice!
   ui_frm_sku_stockRemainder_totalQty, // Total Qty
   ui_frm_sku_stockRemainder_totalSum, // Total Sum (Price)
   ui_frm_skuProduct_action_doShowLastPurchaseInvoices, // Show Last {0} Purchase Invoices
   ui_frm_skuProduct_action_doShowLastSaleInvoices_generally, // Show Last {0} Sale Invoices
   ui_frm_skuProduct_action_doShowLastSaleInvoices_mostCheap, // Show {0} Sale Invoices With Most Cheap Prices...
   ui_frm_skuProduct_action_doShowLastSaleInvoices_mostPricey, // Show {0} Sale Invoices With Most Pricey Prices...
   ui_frm_skuProduct_canNotCalculateCostPriceWhenCompositionIsEmpty, // Can not calculate cost price when composition is empty!
   ui_frm_skuProduct_error_composition_compositionContainsNonExistentSkus, // composition contains non-existent skus
   ui_frm_skuProduct_error_composition_compositionShouldContainEachSkuExactlyOnce, // Composition should contain each SKU exactly once!
   ui_frm_skuProduct_error_composition_compositionShouldNotContainOwnself, // Composition should not contain own self!
   ui_frm_skuProduct_error_composition_quantityShouldBeGreaterThanZero, // Quantity should be greater than 0
   ui_frm_skuProduct_error_failedToCalculateStock, // Failed to calculate stock!
   ui_frm_skuProduct_error_forNowOnlySkuTypesOfOrdinaryAndSkuGroupAreAllowed, // For now, only SKU types of ordinary and sku group are allowed!
   ui_frm_skuProduct_error_minimumSalePriceCanNotBeGreaterThanMainSalePrice, // Minimum sale price can not be greater than main sale price!
   ui_frm_skuProduct_error_percentageShouldBeBetween0and99, // Percentage should be between 0 and 99!
   ui_frm_skuProduct_error_ratiosToMainMeasureOfAdditonalMeasuresShouldNotBeSameOrZero, // Ratios to main measure of additonal measures should not be same or zero!
   ui_frm_skuProduct_error_sameAdditionalMeasureCanOnlyBeAddedOnce, // Same measure can only be added once per sku!
   ui_frm_skuProduct_error_someOfTheseBarcodesAreAlreadyAssignedToOtherSkus, // Some of these barcodes are already assigned to other products/SKU's! {0}
   ui_frm_skuProduct_error_thisSkuCanNotBeEditedHereItIsNotIndependentSkuItIsVirtualOneFromSkuExtender, // This SKU can not be edited here, it is not independent sku, it is virtual one from sku extender!
   ui_frm_skuProduct_error_weightInGramsOfSingleMainMeasureCanNotBeLessThanZero, // Weight in grams of single main measure can not be less than 0!
   ui_frm_skuProduct_maximumNegativeStockRemainderInMainMeasure, // Maximum Negative Stock Remainder in Main Measure
   ui_frm_skuProduct_measureUnitAdditional, // Additional
   ui_frm_skuProduct_measureUnitMain, // Main
   ui_frm_skuProduct_minimumStockRemainderForReports, // Minimum Stock Remainder for Reports
   ui_frm_skuProduct_msg_noInboundInvoiceWasFound, // No Inbound Invoice Was Found
   ui_frm_skuProduct_msg_noSaleInvoicesWereFound, // No Sale Invoices Were Found
   ui_frm_skuProduct_option_canBeGivenAsPromo, // This Sku Can Be Given as Promo
   ui_frm_skuProduct_option_canBeSoldCheaperThanLastPurchasePrice, // This Sku Can Be Sold Cheaper Than Last Purchase Price
   ui_frm_skuProduct_option_canOnlyBeSoldForCash, // This Sku Can Only be Sold for Cash
   ui_frm_skuProduct_option_hasExpiryDate, // This Product Has Expiry Date
   ui_frm_skuProduct_option_shouldByPreparedByThisUser, // Should be Prepared by this User
   ui_frm_skuProduct_option_showCompositionOnSaleInvoice, // Show composition on sale invoice
   ui_frm_skuProduct_option_stockRemainderCanGoNegative, // Stock Remainder Can Go Negative
   ui_frm_skuProduct_percentage_generally, // Percentage
   ui_frm_skuProduct_sendCommandToPrepareToThisPrinter, // Send command to prepare to this printer
   ui_frm_skuProduct_volumeIn_m3_ofSingleMainMeasure, // Volume in m3 of single main measure
   ui_frm_skuProduct_weightInGramsOfSingleMainMeasure, // Weight in grams of single main measure
   ui_frm_skuProduct_youHaveNoPermissionToSeeInboundInvoicesOnTheDefinitionCard, // "You have no permission to see inbound invoices on the definition card!"
   ui_frm_skuProduct_youHaveNoPermissionToSeeSaleInvoicesOnTheDefinitionCard, // You have no permission to see sale invoices on the definition card!
   ui_frm_subdivision_error_pleaseSpecifyBooks, // Please Specify Books!
   ui_frm_subdivision_error_pleaseSpecifyWarehouses, // Please specify Warehouses!
   ui_frm_subdivision_error_warehousesForDamagedGoodsHaveToBeFromTheListOfWarehousesOfSubdivision, // enTorrizoWriting(Warehouses for damaged goods have to be from the list of warehouses of subdivision) : Warehouses for damaged goods have to be from the list of Warehouses of Subdivision!
   ui_frm_subdivision_error_warehousesForGoodsOnRoadHaveToBeFromTheListOfWarehousesOfSubdivision, // enTorrizoWriting(Warehouses for goods on road have to be from the list of warehouses of subdivision) : Warehouses for 'goods on road' have to be from the list of Warehouses of Subdivision!
   ui_frm_subdivision_warehousesForDamagedGoods, // Warehouses for Damaged Goods
   ui_frm_subdivision_warehousesForGoodsOnRoad, // Warehouses for Goods on Road
   ui_frm_user_allowedAppModesForTheUser, // Allowed App Modes for the User
   ui_frm_user_allowedWarehousesInInvoicesIfPermissionDoesNotMatchUsersWarehousePermissions, // Allowed Warehouse(s) In Invoices (if you leave this part empty, or permission does not match the user's warehouse permissions, then user's warehouse permissions will be used)
   ui_frm_user_error_adminUserCanNotBeDeleted, // enTorrizoWriting(Admin user can not be deleted!) : Admin user can not be deleted!
   ui_frm_user_error_butNoneOfTheseWarehousesHavePermissionForThisSkuProduct, // But none of these warehouses have permission for this SKU
   ui_frm_user_error_userHasPermissionForNoWarehouse, // This user has permission for no warehouse (neither 'all warehouses' nor 'warehouses in the list')!
   ui_frm_user_error_userHasPermissionForTheseWarehouses, // This user has permission for these warehouses
   ui_frm_user_error_userLacksPermissionForThisSkuProduct, // This user lacks permission for this SKU
   ui_frm_user_error_youCanNotDeleteYourOwnAccount, // You can not delete your own account!
   ui_frm_user_prefixForInvoicesTextCode, // "Prefix" for "Code Txt" of Invoices
   ui_frm_user_qstOnWhichHddsIsThisUserDefault, // enTorrizoWriting(On Which Ones) : On which HDDs is this user default?
   ui_frm_warehouse_promoWarehouseForThisWarehouse, // Promo Warehouse for This Warehouse
   ui_report_balanceCurrent_allSkuProductsInMoney, // 'Princing Values of the SKU's ': {0}
   ui_report_balanceCurrent_customersCreditsYourDebts, // Customer's credits to you; Your Debts
   ui_report_balanceCurrent_customersDebtsToYou, // <Your>'s Debts to you.
   ui_report_balanceCurrent_customersTotalDebtsToYou, // 'Total of your <<customers>> debts to you.'
   ui_report_balanceCurrent_error_canNotCalculateThisReportIfThereIsForbiddenWarehouseCustomerBookSkuForUser, // Can not calculate this report if there is forbidden warehouse/customer/book/sku for user!
   ui_report_balanceCurrent_forNowNoWarnings, // For now, no warnings ...
   ui_report_balanceCurrent_moneyAmountsInBooks, // 'Book (with currency values): {0}'
   ui_report_balanceCurrent_negativeStockSkuProductsInMoney, // 'Value of SKUs <<with negative stock>>: {0}'
   ui_report_balanceCurrent_option_orderBooksByCurrency, // Order books by currency
   ui_report_balanceCurrent_option_orderBooksByName, // Books are ordered by name
   ui_report_balanceCurrent_option_qstReportForTheEndOfWhichDate, // Report for the end of which date?
   ui_report_balanceCurrent_other_detbsOfCustomersToYou, // Debts of customers to you (Total for All the Customers That Are Not Affecting General Balance)
   ui_report_balanceCurrent_other_yourOwnDebts, // Your own debts (Total for All Your Debts That Are Not Affecting General Balance)
   ui_report_balanceCurrent_qst_orderBooksByWhat, // Order books by?
   ui_report_balanceCurrent_skuProductsWithNegativeTotalStockRemainder, // "SKU's with negative total (all additonal measures were interpreting into main measure)"
   ui_report_balanceCurrent_stockRemaindersInMoney, // '<<Stock remaining>> of SKUs (with price values): {0}'
   ui_report_balanceCurrent_suspiciousActivity_doRestoreOriginalDocument, // Restore Original Document
   ui_report_balanceCurrent_suspiciousActivity_failedToRestoreOriginalDocument, // Failed to Restore the Original Document
   ui_report_balanceCurrent_suspiciousActivity_optionSearchForSuchTxs, // Option: Search for such transactions
   ui_report_balanceCurrent_template_stockRemainderShouldBeAtLeastThis, // "SKUs"  with negative stock remainder should be <= {0}!
   ui_report_balanceCurrent_template_warning_thisNumberOfCashTxsWithDateAfterToday, // {0} Cash Txs with Date After Today (This date is set up by client)
   ui_report_balanceCurrent_template_warning_thisNumberOfCustomersNotAffectingGeneralBalanceOnTheirDefintionCard, // {0} Counteragent(s) Not Affecting General Balance on Their Definition Card
   ui_report_balanceCurrent_template_warning_thisNumberOfCustomersNotAffectingGeneralBalanceWithNonZeroBalance, // {0} Counteragent(s) Not Affecting General Balance With Non-Zero Balance
   ui_report_balanceCurrent_template_warning_thisNumberOfInvoicesWithDateAfterToday, // {0} Invoice(s) with Date After Today (This date is set up by client)
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveBooksWithMoney, // {0} Non-Active Book(s) With Money
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveBooksWithNegativeBalance, // <<{0} Non-Active Book(s) With Negative Balance>> -- [if balance is negative/separate this book transactions, if balance is positive and/or 0: merge it with other similar books]
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveBooksWithNonZeroCustomerBalances, // <<{0} Non-Active Book(s) With Non-Zero Customer's Balances>> -- [if several same <<bookname>> books exist, then merge them into a single one and mark the other one as InActive]
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveCustomersWithNonZeroBalance, // <<{0} Non-Active Counteragent(s) With Non-Zero Balance>>
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveProductsHaveBarcode, // <<{0} Non-Active Products/SKUs Which Have Barcode>>
   ui_report_balanceCurrent_template_warning_thisNumberOfNonActiveSkusWithNonZeroStockRemainder, // <<{0} Non-Active Product(s)/Sku(s) With Non-Zero Stock Remainder>>
   ui_report_balanceCurrent_template_warning_thisNumberOfSkusHaveDecreasedStockRemainder, // {0} SKU's have decreased stock remainder | warning
   ui_report_balanceCurrent_template_warning_thisNumberOfSkusNotHavingMainPurchasePrice, // {0} SKU's do not have main purchase price | warning
   ui_report_balanceCurrent_template_warning_thisNumberOfSkusNotHavingMainSalePrice, // {0} SKU's do not have main sale price | warning
   ui_report_balanceCurrent_template_warning_thisWarehouseHasThisNumberOfProductsWithNegativeRemainder, // <<{0} products/Skus in '{1}'>> with negative remainder
   ui_report_balanceCurrent_thereAreNoNonActiveSkusWithBarcodeForNow, // enTorrizoWriting(For now, no warnings) : There are no non-active SKUsWithBarcode for now ...
   ui_report_balanceCurrent_warning_globalReviseLockWasNotLockedForMoreThan31days, // Global Revise Lock Was Not Locked For More Than 31 Days!
   ui_report_balanceCurrent_warning_thereArePromoTxsFromWarehouseThatIsNotPromoWarehouse, // There are promo transactions from warehouse(s) that is not promo warehouse
   ui_report_balanceCurrent_warning_thereAreSkuProductsWithSimilarBarcode, // There are SKU's with similar barcode!
   ui_report_balanceCurrent_yourTotalDebt, // 'Your total Debts'
   ui_report_common_column_isTextWrapped, // Text wrapping
   ui_report_common_column_isVisible, // Visibility
   ui_report_common_column_width, // Width
   ui_report_common_nowPreparingReport, // Now preparing showReport ... please wait
   ui_report_common_qstForWhichDatePeriod, // On which date interval(period)?
   ui_report_common_youHaveNoDebtOrCredit, // You have no debt or credit!
   ui_report_common_youHaveNoPermissionToSeeTotals, // You have no permission to see totals
   ui_report_common_yourCustomersDebtsAreThisAmount, // Your customers debts are this amount ...
   ui_report_common_yourDebtsAreThisAmount, // 'Your debts are this amount ...'
   ui_report_customer_multiplesCustomersBalances_errorDraftCashTxCanOnlyBeMadeFromBalanceOnSingleBook, // Draft cash transactions could only be made from customer balances on single books
   ui_report_customer_multiplesCustomersBalances_noteForCustomerDebtFromInvoicesWithLastDateToCloseBy, // ---debt of the customer from invoice with last date to close by---
   ui_report_customer_multiplesCustomersBalances_noteForDraftCashTxForCustomerWithNegativeBalance, // --- positive balance of the customer: we are in debt to them ---
   ui_report_customer_multiplesCustomersBalances_noteForDraftCashTxForCustomerWithPositiveBalance, // --- negative balance of the customer: they are in debt to us ---
   ui_report_customer_multiplesCustomersBalances_option_makeDraftCashTxFromCustomersBalance, // Make draft cash tx from customer's balance
   ui_report_customer_multiplesCustomersBalances_option_showMadeUpTheBalance, // Show only 'debt' and 'credit' ones (exclude ones with no balance or no balance-transactions in this period)
   ui_report_customer_multiplesCustomersBalances_option_showOnlyOnesWithNonZeroInMultipleBooks, // Show only ones with non-zero balance in multiple books
   ui_report_customer_multiplesCustomersBalances_qstWhatMadeUpCustomersBalance, // What made up the customer's balance?
   ui_report_customer_overduePayments_daysForOverduePaymentCalculation, // Days for overdue payment calculation
   ui_report_customer_overduePayments_getOverduePaymentSettingsFromTheCustomersDefinitionCards, // Over-Time Debts: Get From the Counterparty's Definition Card
   ui_report_productFlow_minimumSalePriceAtThatTime_numeric, // Min. Price (That Day)
   ui_report_productFlow_noteOfInvoice, // Invoice Note
   ui_report_productFlow_noteOfLineItem, // note of line item
   ui_report_productFlow_option_averagePurchasePriceForSelectedPeriodOnly, // Show average purchase price for selected period only
   ui_report_productFlow_option_groupByOutboundPrice, // Group by outbound price also (in addition to inbound prices)
   ui_report_productFlow_option_onlyShowPromotionalFlows, // Only show promotional flows
   ui_report_productFlow_purchasePriceAtThatTime_numeric, // Matela Alış
   ui_report_productFlow_purchasePriceAtThatTime_text, // Purchase Price
   ui_report_productFlow_qstWhichPriceToUseAsReferenceForPricierCheaperComparison, // Which price to use as reference for pricier/cheaper comparison
   ui_report_productFlow_quantity_text, // Qty
   ui_report_productFlow_salePriceAtThatTime_numeric, // Matela Satış
   ui_report_productFlow_salePriceAtThatTime_text, // Sale Price
   ui_report_productFlow_trueSale_allSalesAndPromos_saleReturnDiff, // All are Sales and Promos: Sale - Return = ?
   ui_report_productFlow_trueSale_averagePrice, // Average Price
   ui_report_productFlow_trueSale_firstProductOfSkuProduct, // First Product of the SKU
   ui_report_productFlow_trueSale_ifTheUnitPriceInMainMeasureLessThanThisConsiderThisToBePromo, // If the unit price in main measure is less than ... consider this to be promo:
   ui_report_productFlow_trueSale_noSalesFoundForTheseConditions, // No sales found for these conditions!
   ui_report_productFlow_trueSale_nowCalculatingSaleReturnDiff, // Now Calculating Sale/Return Difference
   ui_report_productFlow_trueSale_option_customersOfMainBookOnSeparatePage, // Counterpartys of This Book Will Be Shown on a Separate Page!
   ui_report_productFlow_trueSale_option_salesByCustomersAndByBooks, // Sales by Counterpartys and by Books
   ui_report_productFlow_trueSale_option_totalSalesSumAndPromotionsByCustomer, // Total sale's sum and promotions (number) by counterparty
   ui_report_productFlow_trueSale_qstIsPromo, // Is promo?
   ui_report_productFlow_trueSale_saleAndPromoQuantitiesByBookAndCustomer, // Sale and Promo Quantities By Book And Customer
   ui_report_productFlow_trueSale_salePricesForProductsOnMainBook, // Sale Prices For Products On "Main" Book
   ui_report_productFlow_trueSale_salePricesForSkuProductsOnThisBook, // Sale And Promo Prices For The SKU'S Of This Counterparty On Which Sale Or Promo Was Made
   ui_report_productFlow_trueSale_saleQty, // Sale Qty
   ui_report_productFlow_trueSale_secondProductOfSkuProduct, // Second Product of the SKU
   ui_report_productFlow_trueSale_separateInvoices_salesAndReturns, // Invoices That are Sales Separate, Invoices That are Returns Separate
   ui_report_productFlow_trueSale_separateSameSkuProductsBySalePrice, // Separate sales of same SKU's by sale price
   ui_report_productFlow_trueSale_totalPromoQty, // Total Promo Qty
   ui_report_productFlow_trueSale_totalPromoSum, // Total Promo Sum
   ui_report_productFlow_trueSale_totalSaleQty, // Total Sale Qty
   ui_report_productFlow_trueSale_totalSaleSum, // Total sale sum
   ui_report_productFlow_withOrWithoutFlow_alsoShowOnesWithoutFlow, // Also Show Ones Without Flow
   ui_report_productFlow_withOrWithoutFlow_generally, // Ones with or without transactions...
   ui_report_productFlow_withOrWithoutFlow_onlyOnesWithFlow, // Only Ones With Flow
   ui_report_productFlow_withOrWithoutFlow_onlyOnesWithoutFlow, // Only Ones Without Flow
   ui_report_profitLoss_bySku_inboundInvoice, // Invoice (for Desc.)
   ui_report_profitLoss_bySku_inboundInvoicesCustomers, // Inbound Invoice's Counteragents
   ui_report_profitLoss_bySku_inboundTypeOfInvoice, // Inbound Invoice's Type
   ui_report_profitLoss_bySku_option_showSeparateTransactions, // Show Separate Transactions
   ui_report_profitLoss_bySku_outboundInvoice, // Invoice
   ui_report_profitLoss_bySku_outboundInvoicesCustomers, // Outbound Invoice's Counteragents
   ui_report_profitLoss_bySku_outboundInvoicesSecondCustomers, // Outbound Invoice's Second Counteragents
   ui_report_profitLoss_bySku_outboundTypeOfInvoice, // Outbound Invoice's Type
   ui_report_profitLoss_bySku_outboundWarehouse, // Outbound Invoice's Warehouse
   ui_report_profitLoss_eliminatedSale_removedSaleQty, // Removed sale qty
   ui_report_profitLoss_eliminatedSale_returnQty, // Return qty
   ui_report_profitLoss_eliminatedSale_wasItFullyEliminated, // Was it fully eliminated
   ui_report_profitLoss_error_onlyOutboundInvoicesCanBeUsedToCalculateProfitLoss, // enTorrizoWriting(Error: Outbound invoices only can be used to calculate profit-loss == Hata : kar zarar hesaplamas için sadece kt irsaliye/fatura kullanlabilir) : Only Outbound Invoice Direction Can be used to Calculate Profit-Loss (Net Kar/Zarar)
   ui_report_profitLoss_error_onlyValidStatusInvoicesCanBeUsedToCalculateProfitLoss, // Only invoices with valid status can be used to calculate profit loss
   ui_report_profitLoss_inboundTotalPrice, // Inbound Total Price
   ui_report_profitLoss_inboundUnitPrice, // Inbound Unit Price
   ui_report_profitLoss_note_noOutboundTransactionFound, // --- no outbound transaction found ---
   ui_report_profitLoss_note_skuStockIsNegative, // --- sku stock is negative ---
   ui_report_profitLoss_option_showSkuProductsWithNoOutboundFlowAsZero, // Show SKU Products With No Outbound Flow As Zero
   ui_report_profitLoss_outboundTotalPrice, // Outbound Total Price
   ui_report_profitLoss_outboundUnitPrice, // 'Outbound Unit Price': {0}
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_paymentExistsWithoutCorrespondingInvoice, // Payment exists without corresponding invoice
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_thereAreInvoicesThatExceedAllowedNumberOfDays, // There are invoices that exceed allowed number of days
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_thereAreInvoicesWithSumLessThanSumOfItsPayments, // There are invoices that have sum less than 0 or is equal to total of their payments
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_thereIsInvoiceWhereItsBookAndItsPaymentsBooksDoNotMatch, // There is invoice where its book and its payments' books do not match
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_thereIsInvoiceWhereItsCustomerAndItsPaymentsCustomersDoNotMatch, // There is invoice where its customer and its payments' customers do not match
   ui_report_sku_decreasedStock_attention_invoiceWithDateToCloseBy_thereIsInvoiceWhichWasNotClosed, // There is invoice which was not closed
   ui_report_sku_decreasedStock_attention_theseHaveSameFileAttachments, // These have same file attachments...
   ui_report_sku_decreasedStock_attention_titleAdditional, // Attention, Additional Report!
   ui_report_sku_decreasedStock_attention_titleMain, // Attention! (Warning: Stock may have been decreased by unauthorized persons and/or system errors)
   ui_report_sku_decreasedStock_option_includeAlsoSkusWithoutMinimumStockRemainder, // Include also SKU's without minimum stock remainder
   ui_report_sku_expiryDate_expirationDates, // Expiration Dates
   ui_report_sku_expiryDate_qstOnesThatExpireBeforeWhichDate, // Ones that expire before?
   ui_report_sku_expiryDate_remainderFromThisInboundInvoice, // Remainder from inbound invoice
   ui_report_sku_stockRemainder_option_makeDraftInvoiceFromTheSkusStockCounts, // Make draft invoice from the SKU's stock counts?
   ui_report_voidedTxs_errorOnlyVoidesOnesCanBeExported, // Error: Only void(ed) transactions can be exported
   ui_report_voidedTxs_showVoidedCashTxs, // Show Voided Cash Transactions
   ui_report_voidedTxs_showVoidedInvoices, // Show Voided Invoices
   /// <summary>
   /// These company-prefixed keys come after the "ui_" group rather than in alphabetical order.
   /// Their position fixes their values and the values of every key after them.
   /// </summary>
   zenvelixCompany_barcodesForSomeSkuProductsAreMissing, // Barcodes for some SKU Products are missing
   zenvelixCompany_barcodesHaveToBeUnique, // Barcodes have to be unique
   zenvelixCompany_companyDivisionHasToHaveAtLeastOneSkuProductSpecified, // Company division has to have at least one SKU product specified
   zenvelixCompany_ftpExport_generally, // FTP Export
   zenvelixCompany_textCodesForSomeSkuProductsAreMissing, // Text codes for some SKU Products are missing
   user_qst_forceLogInFromHereAsThisUserSeemsToHaveLoggedInFromSomewhereElse, // This user seems to have logged-in from somewhere else! Force to log-in from here?
   user_type_administrator, // Administrator
   user_type_cashier, // Cashier
   user_type_seller, // Seller
   user_type_warehouseWorker, // Warehouse Worker
   userPermissions_cashtx_auto_assignDate, // Auto Assign Date
   userPermissions_cashtx_auto_clearAfterSavingNewCashTx, // Clear: Automatically Clear After Saving Any New Transaction
   userPermissions_cashtx_auto_printReceiptOnPaymentReceiving, // Print Receipt on Payment Received
   userPermissions_cashtx_other_askForConfirmationWhenAddingNewCashTx, // Ask for Confirmation When Adding New Transactions
   userPermissions_cashtx_other_customersWithDebtLimitOverflowCanNotReceivePayments, // Customers with debt limit overflow can not receive payments
   userPermissions_cashtx_other_numberOfCopiesForReceiptPrinting, // Number of Copies for Receipt Printing
   userPermissions_cashtx_other_userReceiptPrinterForPrintingReceipts, // Use This Receipt Printer for Printing Receipts
   userPermissions_cashtx_permission_allowedTypesForCashTx, // Allowed Types for Cash Transactions
   userPermissions_cashtx_permission_canMarkCashTxAsInvalid, // Can Mark CashTxs as Invalid
   userPermissions_cashtx_permission_canPreviewAndSaveToExcelWhenInvoiceIsPreviewedViaHyperlink, // When [Invoice is previewed] from the defcard of 'the other party', accessed via a hyperlink, a button to SAVE THIS INVOICE TO EXCEL FILE will be displayed
   userPermissions_cashtx_permission_canSearchForCashTx, // Can Search for CashTxs
   userPermissions_cashtx_permission_canSeeMoneyAmountInBooks, // Can See Money Amount in Books
   userPermissions_cashtx_permission_canSpecifyOperationalExpense, // Can Specify Operational Expense
   userPermissions_cashtx_permission_searchingForCashTx_onlyCashTxsOfOneself, // Search for CashTx: Only ones of oneself
   userPermissions_cashtx_permission_searchingForDraft_onlyDraftsForOneself, // Search for Draft: Only ones of oneself
   userPermissions_cashtx_permission_showAmountsWhenSearchingForCashTx, // Show Amounts When Searching for CashTx
   userPermissions_category_automaticThings, // Automatic Things & Defaults
   userPermissions_category_counteragentHyperlink, // "Other Party" Hyperlink
   userPermissions_category_defaults, // Defaults
   userPermissions_category_httpServer, // Http Server
   userPermissions_category_hyperlinkPreviewAllowWhat, // Hyperlink: Preview/Allow What
   userPermissions_category_partsOfApplication, // Parts of Application
   userPermissions_category_receiptPrinter, // Receipt Printer
   userPermissions_category_reportsHyperlink, // Reports Hyperlink
   userPermissions_category_skuHyperlink, // "Sku" Hyperlink
   userPermissions_general_counterAgentDirectory_allowPreviewOpening_cashtx, // Allow Preview of "Cashtx" When Clicked on Hyperlink
   userPermissions_general_counterAgentDirectory_allowPreviewOpening_invoice, // Allow Preview of "Invoice" When Clicked on Hyperlink
   userPermissions_general_forWhichBookToShowBalanceWhenSearchingForCounteragent, // For Which Books to Show Balance When Searching for Counteragent?
   userPermissions_general_forWhichWarehousesToShowInStockWhenSearchingForSku, // For Which Warehouses to Show In Stock When Searching for Sku?
   userPermissions_general_httpServer_allowGet_allEnvelopesCashTxsAndInvoices, // Http Server: Allow Get All Envelopes/CashTxs/Invoices
   userPermissions_general_httpServer_allowGet_remainderOf_book, // Http Server: Allow GET Remainder of Book
   userPermissions_general_httpServer_allowGet_remainderOf_counteragent, // Http Server: Allow GET Remainder of Counteragent
   userPermissions_general_httpServer_allowGet_remainderOf_productsInWarehouse, // Http Server: Allow GET Remainder of Products in Warehouse
   userPermissions_general_httpServer_allowPostSave_book, // Http Server: Allow POST Save Book
   userPermissions_general_httpServer_allowPostSave_currency, // Http Server: Allow POST Save Currency
   userPermissions_general_httpServer_allowPostSave_customer, // Http Server: Allow POST Save Customer
   userPermissions_general_httpServer_allowPostSave_draftCashTx, // Http Server: Allow POST Save Draft Cashtx
   userPermissions_general_httpServer_allowPostSave_draftInvoice, // Http Server: Allow POST Save Draft Invoice
   userPermissions_general_httpServer_allowPostSave_measureUnit, // Http Server: Allow POST Save Measure Unit
   userPermissions_general_httpServer_allowPostSave_skuProduct, // Http Server: Allow POST Save Sku Product
   userPermissions_general_httpServer_allowPostSave_versionCode, // Http Server: Allow POST Save Version Code (EXE/ZIP)
   userPermissions_general_httpServer_allowPostSave_versionFile, // Http Server: Allow POST Save Version File (Json)
   userPermissions_general_httpServer_allowPostSave_warehouse, // Http Server: Allow POST Save Warehouse
   userPermissions_general_httpServer_allowPostUpdateSku_mainPurchasePrice, // Http Server: Allow Update Sku Product MainPurchasePrice
   userPermissions_general_httpServer_allowPostUpdateSku_mainSalePrice, // Http Server: Allow Update Sku Product MainSalePrice
   userPermissions_general_httpServer_allowPostUpdateSku_minimumSalePrice, // Http Server: Allow Update Sku Product MinimumSalePrice
   userPermissions_general_other_allowViewingTotalsInProductsInStockReport, // Allow Viewing Totals in Products in Stock Report
   userPermissions_general_other_allowViewingTotalsInSingleCustomersTransactionsReport, // Allow Viewing Totals in Single Customer's Transactions Report
   userPermissions_general_other_allowViewingTotalsInSingleDayResultReport, // Allow Viewing Totals in Single Day Result Report
   userPermissions_general_other_howManyBeforeTodayShouldStartDateBeWhenSearchingForInvoiceAndCashtx, // How many (days) before 'today' should start-date be when searching for invoice and cashtxs?
   userPermissions_general_other_whenSearchingForCustomerLookForBothCustomersAndEmployees, // When Searching for Customer, Look for Both Customers and Employees
   userPermissions_general_other_whenSearchingForSkuShowPriceInMainCurrencyIfSkuPriceNotInMainCurrency, // When Searching for Sku, Show Price in Main Currency if SKU price not in main currency
   userPermissions_general_permission_allowYesterdayTodayTomorrowForTransactionsWhenDatePermissionIsAutomatic, // Allow Yesterday/Today/Tomorrow for Transactions When Date-Permission is 'Automatic'
   userPermissions_general_permission_canModify_nameOfTheCustomerOrEmployee, // Can Modify the Name of the Customer or Employee
   userPermissions_general_permission_canModify_nameOfTheSku, // Can Modify the Name of the SKU
   userPermissions_general_permission_canSee_skuRemaindersInDirectoryAndInvoice, // Can See Sku Remainders in Directory and in Invoice
   userPermissions_general_permission_canSee_totalBalanceOfTheCounteragentInDirectory, // Can See Total Balance of the Counteragent in Directory
   userPermissions_general_permission_canSeeOnSkuDirectory_inboundInvoices, // On SKU Directory: Can See Inbound Invoices
   userPermissions_general_permission_canSeeOnSkuDirectory_percentage, // On SKU Directory: Can See Percentage
   userPermissions_general_permission_canSeeOnSkuDirectory_saleInvoices, // On SKU Directory: Can See Sale Invoices
   userPermissions_general_permission_codeOfCounteragentIsMoreImportantThanNameWhenSearching, // Code of Counteragent is More Important than Name When Searching
   userPermissions_general_permission_doNotSendInvoiceToCustomersPrinters, // Do Not Send Invoice to Customers' Printers
   userPermissions_general_permission_doNotSendInvoiceToSkusPrinters, // Do Not Send Invoice to Sku's Printers
   userPermissions_general_permission_hyperlink_previewAllowCustomerAndEmployee, // Preview: Allow Customer and Employee
   userPermissions_general_permission_hyperlink_sku_canSeeInboundInvoices, // Hyperlink: SKU Can See Inbound Invoices
   userPermissions_general_permission_hyperlink_sku_canSeeSaleInvoices, // Hyperlink: SKU Can See Sale Invoices
   userPermissions_general_permission_hyperlink_sku_displayMainPurchasePrice, // Display main purchase price
   userPermissions_general_permission_hyperlink_sku_displayMinimumSalePrice, // Display Minimum Sale Price
   userPermissions_general_permission_sku_canBuyAt0price, // Can Buy at 0 (Zero) Price
   userPermissions_general_permission_sku_canSellAt0price, // Can Sell at 0 (Zero) Price
   userPermissions_general_permission_warningNotProhibition_dateForTheCashtxInvoiceIsNotInTheAllowedRange, // Warning [Not Prohibition]: Date for the Cashtx/Invoice is Not in the Allowed Range
   userPermissions_invoice_auto_addPermittedSkusToNewInvoiceWithQty0, // Add Permitted SKU'S to New Invoice With QTY 0
   userPermissions_invoice_auto_clearAfterInvoiceSaving, // Clear: Automatically Clear After Saving Invoice
   userPermissions_invoice_auto_clearBarcodeInput, // Clear Barcode Input
   userPermissions_invoice_auto_generateInvoiceCode, // Generate Invoice Code
   userPermissions_invoice_auto_invoiceDateOnSave, // Invoice Date on Save
   userPermissions_invoice_auto_openCashDrawerOnSale, // Open Cash Drawer on Sale
   userPermissions_invoice_auto_printReceiptOnSale, // Print Receipt on Sale
   userPermissions_invoice_other_askForConfirmationWhenSavingNewInvoice, // Ask for Confirmation When Saving New Invoice
   userPermissions_invoice_other_inAndroidAttachGpsCoordinatesToDraftInvoiceWhenSavingNewDraft, // ({In Android App} if this is true for a preview, the original draft invoice that it is previewing will be showing gps coordinates not the invoice being previewed) In Android: Attach GPS Coordinates To Draft Invoice When Saving New Draft
   userPermissions_invoice_other_inNormalAndTouchscreenInvoiceUIsShowSearchForCustomerAndInvoiceNoteInputBoxes, // In Normal and Touchscreen Invoice UIs: Show "Search for Counteragent" and "Invoice Note" Input Boxes
   userPermissions_invoice_other_inUIpreferSimplifiedUI, // In UI: Prefer Simplified UI
   userPermissions_invoice_other_minimumTotalSumForInvoicePrinting, // Minimum Total Sum for Invoice Printing
   userPermissions_invoice_other_numberOfCopiesToPrintForGroupInvoice, // Number of Copies to Print for Group Invoice
   userPermissions_invoice_other_numberOfCopiesToPrintForSingleInvoice, // Number of Copies to Print for Single Invoice
   userPermissions_invoice_other_playTheSoundIfBarcodeWasFound, // Play the Sound If Barcode Was Found
   userPermissions_invoice_other_prohibitSaleToCounteragentsWithDebtLimitOverflow, // Prohibit Sale to Counteragents With Debt Limit Overflow
   userPermissions_invoice_other_useReceiptPrinterForInvoicePrinting, // Use Receipt Printer For Invoice Printing
   userPermissions_invoice_permission_allowedInvoiceTypesTitle, // Allowed Types of Invoice
   userPermissions_invoice_permission_allowedPaymentTypesTitle, // Allowed Payment Types
   userPermissions_invoice_permission_allowManualPromo_inbound_buying_return_types, // Allow Manual Promo = Inbound (Buying, Return) Types
   userPermissions_invoice_permission_allowManualPromo_outbound_sales_return_types, // Allow Manual Promo = Outbound (Sales, Return) Types
   userPermissions_invoice_permission_canChange_additionalMeasureRatioToMainMeasure, // Can Change Additional Measure Ratio to Main Measure
   userPermissions_invoice_permission_canChange_additionalMeasureUnit, // Can Change Additional Measure Unit
   userPermissions_invoice_permission_canChange_conversionRateOfCurrency, // Can Change Conversion Rate of Currency
   userPermissions_invoice_permission_canChange_discount, // Can Change Discount
   userPermissions_invoice_permission_canChange_lineItemPriceGenerally, // (in-out bound) Can Change Line Item Price Generally
   userPermissions_invoice_permission_canChange_lineItemPriceToMainPurchasePriceEvenIfGenerallyProhibited, // (out bound) Can Change Line Item Price to Main Purchase Price Even if Generally Prohibited
   userPermissions_invoice_permission_canChange_lineItemPriceToMinimumSalePriceEvenIfGenerallyProhibited, // (out bound) Can Change Line Item Price to Minimum Sale Price Even if Generally Prohibited
   userPermissions_invoice_permission_canChange_numberOfCopiesForPrinting, // Can Change Number of Copies for Printing
   userPermissions_invoice_permission_canChange_qtyOfLineItems, // Can Change Qty of Line Items
   userPermissions_invoice_permission_canChange_vatPercentage, // Can Change VAT Percentage
   userPermissions_invoice_permission_canChangeRowOrderOfTheLineItem, // Can Change Row Order of the Line Item
   userPermissions_invoice_permission_canClearTheInvoice, // Can Clear the Invoice
   userPermissions_invoice_permission_canDisplaySkusPropertiesOfTheLineItemThroughItemMenu, // Can Display SKU's Properties of the Line Item Through "Item Menu"
   userPermissions_invoice_permission_canMakeSaleWithLastDateToCloseBy, // Can make sale with Last Date to Close By
   userPermissions_invoice_permission_canManuallyRemoveLineItem, // Can Manually Remove Line Item
   userPermissions_invoice_permission_canManuallySelectCustomer, // Can Manually Select Customer
   userPermissions_invoice_permission_canManuallySelectSkus, // Can Manually Select SKU's
   userPermissions_invoice_permission_canMarkInvoicesAsInvalid, // Can Mark Invoices as Invalid
   userPermissions_invoice_permission_canModifyAnExistingInvoiceAndThenSaveNewInvoice, // Can Modify an Existing Invoice and Then Save New Invoice
   userPermissions_invoice_permission_canOpenCashDrawerWithCtrlQ, // Can Open Cash Drawer with Ctrl+Q
   userPermissions_invoice_permission_canPreviewAndSaveToExcelWhenInvoiceIsPreviewedViaHyperlink, // When [Invoice is previewed] from the defcard of 'the other party', accessed via a hyperlink, a button to SAVE THIS INVOICE TO EXCEL FILE will be displayed
   userPermissions_invoice_permission_canSearchForInvoice, // Can Search for Invoice
   userPermissions_invoice_permission_onDraftAndTuckedawayInvoiceCreationCheckPermissionsForWarehouseBookCustomer, // 'On Draft and Tucked away Invoice Creation: Check permissions for warehouse(s), book(s), customer(s)'
   userPermissions_invoice_permission_sameSkuCanBeAddedToInvoiceMultipleTimes, // Same Sku Can Be Added to Invoice Multiple Times
   userPermissions_invoice_permission_searchingForDraft_onlyDraftsForOneself, // Searching for Draft: Only Drafts For Oneself
   userPermissions_invoice_permission_searchingForInvoices_onlyInvoicesOfOneself, // Searching for Invoices: Only Invoices of Oneself
   userPermissions_invoice_permission_showInvoiceTotalWhenSearchingForInvoice, // Show Invoice Total when Searching for Invoice
   userPermissions_invoice_permission_warningNotProhibition_forTheCustomerWhoHasToPayInCashOnly, // Warning (not prohibition) For The Customer Who Has to Pay in Cash Only
   userPermissions_invoice_permission_warningNotProhibition_lineItem_negativeStockRemainder, // (Warning not prohibition) Line Item: Negative Stock Remainder
   userPermissions_invoice_permission_warningNotProhibition_lineItem_sellingCheaperThanLastPurchasePrice, // (Warning not prohibition) Line item: Selling Cheaper Than Last Purchase Price
   userPermissions_invoice_permission_warningNotProhibition_lineItem_sellingCheaperThanMinimumSalePrice, // (Warning not prohibition) Line item: Selling Cheaper Than Minimum Sale Price
   userPermissions_transaction_permission_canAttachFile, // Can Attach File
   userSession_error_seemsYouLoggedInFromSomeOtherPlace, // Seems You Logged in From Some Other Place
   userSession_error_seemsYourSessionHaveExpiredPleaseLogOutAndSignInAgain, // Session Error: Seems Your Session Have Expired, Please Log Out and Sign In Again!
   userSession_qstDoYouAlsoWantToSignout, // Do You Also Want to Sign Out?
   vat_generally, // VAT
   vat_tax_percentage, // Tax percentage
   warning_forBestPerformanceYouWillNeedToDisableBatteryOptimization, // will be stopped by the android system...
   weight_unit_gram, // g (gram)
   weight_unit_kilogram, // kg (kilogram)
   /// <summary>
   /// Because this is the last member, it currently has the highest implicit value.
   /// </summary>
   weight_unit_ton, // Ton
   /// <summary>
   /// Keys of the label designer. Added at the end, so the numbers of the members above stay.
   /// </summary>
   _AKTIF_SATIR_, // (active row)
   _BOS_, // (empty)
   _Length_, // Length
   _RESIM___DIZINI___, // Image folder
   _SAYFAYI__SOLDAN_VEYA_SAGDAN_COK_FAZLA__KESIYOR_, // Cuts too much of the page from the left or right
   _SAYFAYI__USTTEN_VEYA_ALTTAN_COK_FAZLA__KESIYOR_, // Cuts too much of the page from the top or bottom
   _YOK_, // (none)
   Barcode, // Barcode
   Barcode_Aztec_MaxLength, // Barcode Aztec Max Length
   Barcode_Codabar_Format, // Barcode Codabar Format
   Barcode_Code128_Ascii, // Barcode Code128 Ascii
   Barcode_Code39_Chars, // Barcode Code39 Chars
   Barcode_Code93_Chars, // Barcode Code93 Chars
   Barcode_DataMatrix_MaxLength, // Barcode Data Matrix Max Length
   Barcode_Ean13_Checksum, // Barcode Ean13 Checksum
   Barcode_Ean13_Digits, // Barcode Ean13 Digits
   Barcode_Ean8_Checksum, // Barcode Ean8 Checksum
   Barcode_Ean8_Digits, // Barcode Ean8 Digits
   Barcode_Gs1_128_MaxLength, // Barcode Gs1 128 Max Length
   Barcode_Itf_Checksum, // Barcode Itf Checksum
   Barcode_Itf_EvenDigits, // Barcode Itf Even Digits
   Barcode_Itf_Gs1Length, // Barcode Itf Gs1 Length
   Barcode_Itf_Numeric, // Barcode Itf Numeric
   Barcode_Msi_Digits, // Barcode Msi Digits
   Barcode_NoValidation, // Barcode No Validation: {0}
   Barcode_Pdf417_MaxLength, // Barcode Pdf417 Max Length
   Barcode_Plessey_Hex, // Barcode Plessey Hex
   Barcode_QrCode_MaxLength, // Barcode Qr Code Max Length
   Barcode_UpcA_Checksum, // Barcode Upc A Checksum
   Barcode_UpcA_Digits, // Barcode Upc A Digits
   Barcode_UpcE_Checksum, // Barcode Upc E Checksum
   Barcode_UpcE_Digits, // Barcode Upc E Digits
   birim_siz_olculer_inc, // Inches
   birim_siz_olculer_milimetre, // Millimeters
   BoundingBox, // Bounding Box
   card_size_is_not_ok_nothing_inside, // Card size is not ok nothing inside
   Color_Fill, // Color Fill
   Color_Stroke, // Color Stroke
   CONTENT_DESC_STATIC_IMAGE, // Static image
   Curvature, // Curvature
   Data, // Data
   data_source_missing_for, // Data source missing for
   DataFieldEmpty, // Data Field Empty
   desc_shapeactionstroke, // Shapeactionstroke
   desc_shapeactionstrokejoin, // Shapeactionstrokejoin
   download, // Download
   ERR_content_defines_active_csv_line_as_data_source, // The content takes its data from the active row
   ERR_content_defines_manual_value_as_data_source, // The content takes a manually entered value
   ERROR, // Error
   extension_filter_font, // Font files
   FlipHorizontal, // Flip Horizontal
   FlipVertical, // Flip Vertical
   Font, // Font
   Font_Size, // Font Size
   font_style_bold, // Font style bold
   font_style_italic, // Font style italic
   font_style_strikethrough, // Font style strikethrough
   font_style_underline, // Font style underline
   GapHorizontal, // Gap Horizontal
   GapVertical, // Gap Vertical
   Genislik, // Width
   Gs1_Empty, // Gs1 Empty
   Gs1_Gtin_Checksum, // Gs1 Gtin Checksum: {0}
   Gs1_Gtin_Digits, // Gs1 Gtin Digits: {0}
   Gs1_InvalidAi, // Gs1 Invalid Ai: {0}
   Gs1_InvalidCharacter, // Gs1 Invalid Character: {0}
   Gs1_InvalidDate, // Gs1 Invalid Date: {0}
   Gs1_InvalidDay, // Gs1 Invalid Day: {0} {1}
   Gs1_InvalidMonth, // Gs1 Invalid Month: {0} {1}
   Gs1_MaxLength20, // Gs1 Max Length20: {0}
   Gs1_MaxLength70, // Gs1 Max Length70: {0}
   Gs1_MaxLength8Digits, // Gs1 Max Length8 Digits: {0}
   Gs1_MissingClosingParenthesis, // Gs1 Missing Closing Parenthesis: {0}
   Gs1_MissingData, // Gs1 Missing Data: {0}
   Gs1_MustStartWithParenthesis, // Gs1 Must Start With Parenthesis
   Gs1_NotSupported, // Gs1 Not Supported
   Gs1_Requires6Digits, // Gs1 Requires6 Digits: {0}
   Gs1_Sscc_Checksum, // Gs1 Sscc Checksum
   Gs1_Sscc_Digits, // Gs1 Sscc Digits
   Gs1_SyntaxErrorAt, // Gs1 Syntax Error At: {0}
   Height, // Height
   Height_Y, // Height Y
   hint_filling_color, // Filling color
   hint_line_color, // Line color
   hint_line_thickness, // Line thickness
   hint_shape_line_miter_size, // Shape line miter size
   hint_shapeselecteddetails, // Shapeselecteddetails
   hint_use_filling_color, // Use filling color
   hint_use_line_thickness, // Use line thickness
   Init_ContentGroup_Shapes_DairyProducts, // Dairy products
   Init_ContentGroup_Shapes_InBuilt, // Shapes
   Init_shape_arrow_ShortDescription, // Arrow
   Init_shape_barrelplaquet_ShortDescription, // Barrelplaquet
   Init_shape_chamferedtag_ShortDescription, // Chamferedtag
   Init_shape_chevron_ShortDescription, // Chevron
   Init_shape_crestedshield_ShortDescription, // Crestedshield
   Init_shape_cross_ShortDescription, // Cross
   Init_shape_curvedbanner_ShortDescription, // Curvedbanner
   Init_shape_diagonalsash_ShortDescription, // Diagonalsash
   Init_shape_diamond_ShortDescription, // Diamond
   Init_shape_ellipse_ShortDescription, // Ellipse
   Init_shape_fishtailsribbon_ShortDescription, // Fishtailsribbon
   Init_shape_hexagon_ShortDescription, // Hexagon
   Init_shape_housebadge_ShortDescription, // Housebadge
   Init_shape_leaf_ShortDescription, // Leaf
   Init_shape_line_ShortDescription, // Line
   Init_shape_notchedpricependant_ShortDescription, // Notchedpricependant
   Init_shape_octagon_ShortDescription, // Octagon
   Init_shape_pentagon_ShortDescription, // Pentagon
   Init_shape_pointedpricependant_ShortDescription, // Pointedpricependant
   Init_shape_rectangle_ShortDescription, // Rectangle
   Init_shape_saleburst_ShortDescription, // Saleburst
   Init_shape_scallopedseal_ShortDescription, // Scallopedseal
   Init_shape_shield_ShortDescription, // Shield
   Init_shape_speechbubble_ShortDescription, // Speechbubble
   Init_shape_star_ShortDescription, // Star
   Init_shape_teardrop_ShortDescription, // Teardrop
   Init_shape_ticketstub_ShortDescription, // Ticketstub
   Init_shape_trapezoid_ShortDescription, // Trapezoid
   Init_shape_triangle_ShortDescription, // Triangle
   Init_shape_userdefinedpathdata_ShortDescription, // User-defined path
   InlineCodeTooComplicated, // Inline Code Too Complicated
   kAlakagitolculerideA0, // A0
   kAlakagitolculerideA1, // A1
   kAlakagitolculerideA2, // A2
   kAlakagitolculerideA3, // A3
   kAlakagitolculerideA4, // A4
   kAlakagitolculerideA5, // A5
   kAlakagitolculerideA6, // A6
   kAlakagitolculerideA7, // A7
   kAlakagitolculerideA8, // A8
   kAlakagitolculerideA9, // A9
   KartBoyutu, // Card Size
   LabelGaps, // Label Gaps
   LabelsPerRow, // Labels Per Row
   Landscape, // Landscape
   MarginBottom, // Margin Bottom
   MarginLeft, // Margin Left
   MarginRight, // Margin Right
   Margins, // Margins
   MarginTop, // Margin Top
   Mm, // mm
   Not_Localized_1251, // mm
   Not_Localized_1252, // in
   Not_Localized_1253, // pt
   NotSupported, // Not Supported
   OK, // OK
   Opacity, // Opacity
   Other, // Other
   PageMargins, // Page Margins
   paper_no_card_fits_on_sheet, // Paper no card fits on sheet
   paper_too_many_skipped_at_start, // Paper too many skipped at start
   PaperHeight, // Paper Height
   PaperSettings, // Paper Settings
   PaperWidth, // Paper Width
   param1_cant_be_empty, // {0} can not be empty
   parse_couldnt_read_file, // Parse couldnt read file
   Paste, // Paste
   Please_Specify_param1, // Please specify {0}
   PrintLabelBorders, // Print Label Borders
   PrintPageBorder, // Print Page Border
   Rectangular, // Rectangular
   ReservedForFuture, // Reserved For Future
   Rotation, // Rotation
   SelectStandardSize, // Select Standard Size
   Shape_LineCap_Flat, // Shape Line Cap Flat
   Shape_LineCap_Round, // Shape Line Cap Round
   Shape_LineCap_Square, // Shape Line Cap Square
   Shape_LineJoin_Bevel, // Shape Line Join Bevel
   Shape_LineJoin_Miter, // Shape Line Join Miter
   Shape_LineJoin_Round, // Shape Line Join Round
   shrink_to_fit_text, // Shrink to fit text
   SkipLabels, // Skip Labels
   Str_Center_Aligned, // Center Aligned
   Str_Fill, // Fill
   Str_Left_Aligned, // Left Aligned
   Str_None, // None
   Str_Right_Aligned, // Right Aligned
   Str_Uniform, // Uniform
   Str_UniformToFill, // Uniform To Fill
   Stretch, // Stretch
   Tamam, // OK
   text_alignment, // Text alignment
   Text_Color, // Text Color
   text_option_wrap, // Text option wrap
   text_properties, // Text properties
   Thickness_Of_Stroke, // Thickness Of Stroke
   Transform_Rotate, // Transform Rotate
   trim_text_strings, // Trim text strings
   User_Canceled_Operation, // User Canceled Operation
   Width, // Width
   Width_X, // Width X
   yazi_bilgiIcin_formdanVeriSecin, // For information, pick data from the form
   yazi_BILINMEYEN, // Unknown
   yazi_IgnoredOnPrint, // Ignored on print
   yazi_NavailableHtmlColorWithHash, // Not a valid HTML colour (#RRGGBB)
   yazi_raboKeepRendering, // Keep rendering
   yazi_TEXT, // Text
   Yukseklik, // Height
   /// <summary>
   /// Keys the label printing of the program (001) reads. Added at the end, like the ones above.
   /// </summary>
   AIShowDoesnotSupportFutureKimlikFileVersions, // This version does not support label files of a later version
   DOSYA_YAZILAMADI, // The file could not be written
   DOSYA_YAZILDI, // The file was written
   exception, // Exception
   FileWasSavedToDownloadFolderOf_X, // The file was saved to the download folder
   FirstKeyJson_KimlikFileVersionextractionWasNotSuccessfull, // The label file version could not be read
   FirstYouneedToChooseMainRecordBeforeReplacing, // First choose the main record before replacing
   hata, // Error
   LabelPrintingWasnotSuccessfull, // Label printing was not successful
   LabelsWereSentToPrinter, // Labels were sent to the printer
   named, // Name
   Untitled, // Untitled
}
