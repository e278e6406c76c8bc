using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Data.SQLite;
using Ionic.Zip;
#pragma warning disable 0168

// Routines specifically for the app control class module

namespace BaseCode6
{
    internal sealed class gApp
    {
        // Application Variables
        static string _sectionKey = "gApp";
        internal static bool AppRequiresLicense = false; // This is a demonstration application
        internal static bool AppAllowsCustomDesigns = false; // No custom designs for this application
        static string _keyFld = mData.FLD_KEYID;

        // Application Setup
        // Primary default values that are modified by the App_Defaults table in the database
        // TITLES
        internal static string AppTitleCustom    ="lorsarix Inventory v6";
        internal static string AppLicenseKey = "lorsarix Inventory v6-1";
        internal static string LicenseResultsMessage = "";

        internal static string AppDescription = "Home Inventory System";
        internal static string AppResourceDB = "Res_v6.mdb"; // This is the database within the application

        // Make sure that these colors match the colors in Tasks (i.e., Attachments)
        internal static Color AppDefaultBackcolor= Color.FromArgb(206, 169, 207);
        internal static string AppDefaultOpenPage = "<Show Toolbar>"; // The tab to be opened when the form loads

        internal static string AppWebAddress="http://www.lorsarix.example"; // The company's website, also included in the FormTitle
        internal static string AppEmailAddress = "support@lorsarix.example"; // The company's email address

        // List of tables for which calendar entries can be created and/or to which a file (e.g., a photo or a document) can be attached
        // This list can be defined Specifically for the app using AppSetup or worksht objects
        // Generally used lists (defined in gBase, modifiable in this section here). The Setup object can add attachments for other table depending on the app
        // You can have QuickAttachments for tables not listed in these constanst
        // gBase.TABLES_QUICK_ATTACH is used by frmQuickAttach for linking files to tables and calendar events

        internal static string TABLES_CUSTOM = "Inventory|Inventory_Items"; // You can include system tables, if needed, but you should never include Inventory_v6_Worksheets
        /// <summary>
        /// Includes Inventory but not Inventory_Items, unlike TABLES_CUSTOM, so the rebuild list
        /// and the full table list differ.
        /// </summary>
        internal static string TABLES_WKSHEET= gBase.TABLES_SYSTEM + "|Inventory"; // Drives the rebuilding process for databases
        internal static string TABLES_PARENT = "Inventory"; // Drives the process for updating names after a rename

        // Object Handlers
        private static objInventory _oInventory = null;         internal static string _tblInventory = "Inventory";
        private static objInventoryItems _oInventoryItems = null;       internal static string _tblInventoryItems = "Inventory_Items";

        /// <summary>
        /// An empty name never matches a real table, so checks against _tblContacts fall through.
        /// </summary>
        internal static string _tblContacts = ""; // Leave this empty

        // Email setup change
        internal static bool AppUseEmailer = true;

        /// <summary>
        /// Built on each read from gBase.TABLES_SYSTEM and TABLES_CUSTOM, so changes to
        /// TABLES_CUSTOM at run time appear here. The entries are separated by '|'.
        /// </summary>
        internal static string AppAllTables
        {
            get
            {
                return gBase.TABLES_SYSTEM + "|" + TABLES_CUSTOM;
            }
        }
        internal static string AppParentTables
        {
            get
            {
                return TABLES_PARENT;
            }
        }

        /// <summary>
        /// Creates the table object on first request and reports whether it is initialized.
        /// WasInitialized comes back true when an object already existed and false when this call
        /// created it; it is set to true before the table check, so an unknown table also returns
        /// true there.
        /// </summary>
        internal static bool IsObjectInitialized(ref bool WasInitialized, string tableName)
        {
            bool IsObjectInitialized = false;

            try
            {
                // Set before any branch so a cached object reports true; only the creation paths
                // below reset it to false.
                WasInitialized = true; // If the object is already initialized, we will actually force a refresh

                if (tableName == _tblInventory)
                {
                    if (_oInventory == null)
                    {
                        _oInventory = new objInventory();
                        WasInitialized = false;
                    }

                    IsObjectInitialized = _oInventory.IsInitialized();
                }

                else if (tableName == _tblInventoryItems)
                {
                    if (_oInventoryItems== null)
                    {
                        _oInventoryItems= new objInventoryItems();
                        WasInitialized = false;
                    }

                    IsObjectInitialized = _oInventoryItems.IsInitialized();
                }

                else
                {
                    // Any table other than the two handled names lands here; the user sees a
                    // message and the method returns false without creating anything.
                    MessageBox.Show("There is no design object defined for the table '" + tableName + "; this class has not been coded.", "No Object Definition", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    IsObjectInitialized = false;
                }
            }
            catch (Exception ex)
            {
                // The exception is copied to a local because WriteToLog takes it by ref, which a
                // catch variable can be passed as only through a local.
                Exception myEx = ex;
                IsObjectInitialized = false;
                gLogs.WriteToLog(ref myEx, true);
            }

            return IsObjectInitialized;
        }
        /// <summary>
        /// Returns the cached object for the table, or null when the name is unknown or
        /// IsObjectInitialized has not yet created the object. Callers must check for null.
        /// </summary>
        internal static objTbl ReferenceToTableObject(string tableName)
        {
            objTbl refObj = null;

            try
            {
                if (tableName == _tblInventory)
                {
                    refObj = _oInventory;
                }
                else if (tableName == _tblInventoryItems)
                {
                    refObj = _oInventoryItems;
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
                refObj = null;
            }

            return refObj;
        }
        /// <summary>
        /// Closes and drops the cached object so the next IsObjectInitialized call builds a new
        /// one. Unknown names and already-closed tables are ignored.
        /// </summary>
        internal static void CloseAppObject(string tableName)
        {
            try
            {
                if (tableName == _tblInventory)
                {
                    if (_oInventory != null)
                    {
                        _oInventory.CloseObject();
                        // Cleared only after CloseObject returns; if CloseObject throws, the
                        // reference stays set and the exception is logged.
                        _oInventory = null;
                    }
                }
                else if (tableName == _tblInventoryItems)
                {
                    if (_oInventoryItems!= null)
                    {
                        _oInventoryItems.CloseObject();
                        _oInventoryItems= null;
                    }
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

        // Used with the interface screen to adjust the field labels dynamically for Standard Operations
        internal static void ChangeFieldLabels(ref string fieldLabels, string tableName)
        {
            string toReplace = "";
            string replaceWith = "";

            try
            {
                // Only an empty table name enters this branch, and it leaves both strings empty,
                // so the Replace below never runs and fieldLabels is returned unchanged.
                if (tableName == "")
                {
                    toReplace = "";
                    replaceWith = "";
                }

                // Guards Replace, which throws on an empty search string.
                if (toReplace.Length > 0)
                {
                    fieldLabels = fieldLabels.Replace(toReplace, replaceWith);
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
        }

        internal static void ApplicationClose()
        {
        }

        internal static void VerifyLicenseRequirements()
        {
        }

        internal static void UpdateEmailedCustomers(ref string[] customerKeyIDs, ref string[] keyCodes, string emailSubject, string sourceTable)
        {
        }
        /// <summary>
        /// Always returns false and leaves every ref argument unchanged, so callers must treat
        /// contact lookup as unavailable.
        /// </summary>
        internal static bool LookupContactInfo(ref string companyKeyID, ref string companyName, ref string companyAddress, ref string phones, ref string webSiteEmailAdd, ref string companyIDNo, string otherCompanyKey = "", string otherCompanyID = "")
        {
            bool LookupContactInfo = false;

            return LookupContactInfo;
        }
        /// <summary>
        /// Always returns false; nothing is stored.
        /// </summary>
        internal static bool AddContact(string companyName, string firstName, string lastName, string midName, string streetAddress, string cityName, string stateName, string zipCode, string countryName, string phoneNo, string emailAddress, string contactType, string additionalNotes = "")
        {
            bool AddContact = false;

            return AddContact;
        }

        internal static void UpdateParentNames(string parentTableName)
        {
            try
            {
                // No work is done for any parent table name; the method only logs exceptions.
                if (parentTableName == gBase._tblSysSecurity)
                {
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

    }
}
