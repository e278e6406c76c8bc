/*
 * Holds the state of one table object: configuration strings, working DataTables and rows, status
 * flags, and references to its field controls, navigator, page, edit forms and dialog. Every
 * property except _dlg wraps a hidden backing field, and its setter moves a fixed set of event
 * subscriptions from the previously stored component to the new one. That makes assigning a
 * property the step that connects a component's events to this object. Some handler methods are
 * shared across properties: _cFlds and _nFlds hook the same handlers, _fPage and _fEdit share two,
 * and _fEdit and _nEdit share the print-reports handler. _dlg only stores its reference, in
 * primaryDialogField.
 */
using BaseCode6;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace BaseCode6
{
	internal partial class objTbl
	{
		/// <summary>
		/// No field in this class has an initializer, so each one starts at its type's default
		/// until code assigns it. That is false for the bools, 0 for the three int fields, and null
		/// for the strings, arrays, DataRow and DataTables.
		/// </summary>
		internal bool _isInitialized;

		internal string _connString;

		internal string _navStoredProc;

		internal string _lastParentKey;

		internal bool _isCancelling;

		internal bool _isImporting;

		internal bool _isBatchEditing;

		internal bool _checkDuplicates;

		internal string _keyFld;

		internal string _deleteFld;

		internal string _userFilter;

		internal string _securityFilter;

		internal string _navFlds;

		internal string _listTyps;

		private bool _reloadGrid;

		internal string _selectedRecordKeyID;

		internal string _lastRecordKey;

		internal string _lastRecordID;

		internal DataRow _origRow;

		internal string[] _defaultValues;

		internal DataTable _newTbl;

		internal DataTable _navTbl;

		internal DataTable _linkTbl;

		/// <summary>
		/// Backing field, hidden from the debugger so that only the property shows. Assign through
		/// _cFlds rather than this field, or the event handlers will not follow the
		/// instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_cFlds")]
		private ctrlFlds __cFlds;

		/// <summary>
		/// Reading returns the stored control with no side effects. Assigning moves 21 event
		/// subscriptions from the previously stored ctrlFlds to the new one, so a control placed
		/// here starts reaching this object's handlers only through this setter.
		/// </summary>
		internal virtual ctrlFlds _cFlds
		{
			get
			{
				return __cFlds;
			}
			// Synchronized makes the setter lock on this instance while it runs. Two threads
			// assigning at once therefore cannot interleave the unhook, store and hook steps and
			// leave a control half subscribed. The getter takes no lock.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// A new delegate is built for each handler on every assignment. The removals below
				// still cancel the additions from an earlier assignment, because delegates built
				// from the same method on the same target compare equal.
				ctrlFlds._TextBoxLostFocusEventHandler value2 = this._cFlds__TextBoxLostFocus;
				ctrlFlds._ComboBoxValueChangedEventHandler value3 = this._cFlds__ComboBoxValueChanged;
				ctrlFlds._CheckBoxValueChangedEventHandler value4 = this._cFlds__CheckBoxValueChanged;
				ctrlFlds._CheckedListBoxClickEventHandler value5 = this._cFlds__CheckedListBoxClick;
				ctrlFlds._ButtonClickBrowseEventHandler value6 = this._cFlds__ButtonClickBrowse;
				ctrlFlds._ButtonClickCustomEventHandler value7 = this._cFlds__ButtonClickCustom;
				ctrlFlds._ButtonClickColorEventHandler value8 = this._cFlds__ButtonClickColor;
				ctrlFlds._ListBoxDoubleClickEventHandler value9 = this._cFlds__ListBoxDoubleClick;
				ctrlFlds._RequestAddAttachmentsEventHandler value10 = this._cFlds__RequestAddAttachments;
				ctrlFlds._RequestRTFDataUpdatedEventHandler value11 = this._cFlds__RequestRTFDataUpdated;
				ctrlFlds._RequestDefaultValueEventHandler value12 = this._cFlds__RequestDefaultValue;
				ctrlFlds._DefaultValueChangedEventHandler value13 = this._cFlds__DefaultValueChanged;
                ctrlFlds._RequestLinkListButtonClickEventHandler value14 = this._cFlds__RequestLinkListButtonClick;
				ctrlFlds._RequestRefreshAddEditItemEventHandler value15 = this._cFlds__RequestRefreshAddEditItem;
				ctrlFlds._RequestRefreshListEventHandler value16 = this._cFlds__RequestRefreshList;
				ctrlFlds._RequestSendEmailEventHandler value17 = this._cFlds__RequestSendEmail;
				ctrlFlds._ScannerTXTFileInfoChangedEventHandler value18 = this._cFlds__ScannerTXTFileInfoChanged;
				ctrlFlds._RequestOpenWebsiteEventHandler value19 = this._cFlds__RequestOpenWebsite;
				ctrlFlds._ImageChangedEventHandler value20 = this._cFlds__ImageChanged;
				ctrlFlds._ImageMarkerUpdatedEventHandler value21 = this._cFlds__ImageMarkerUpdated;
				ctrlFlds._TextBoxLookupTypeaheadValueEventHandler value22 = this._cFlds__TextBoxLookupTypeaheadValue;
				// The old control is unhooked before the new one is stored. Reversing the order
				// would leave the old control still raising events into this object. Assigning the
				// same control again unhooks and then rehooks it, leaving one subscription per
				// event rather than two.
				ctrlFlds cFlds = this.__cFlds;
				if (cFlds != null)
				{
					cFlds._TextBoxLostFocus -= value2;
					cFlds._ComboBoxValueChanged -= value3;
					cFlds._CheckBoxValueChanged -= value4;
					cFlds._CheckedListBoxClick -= value5;
					cFlds._ButtonClickBrowse -= value6;
					cFlds._ButtonClickCustom -= value7;
					cFlds._ButtonClickColor -= value8;
					cFlds._ListBoxDoubleClick -= value9;
					cFlds._RequestAddAttachments -= value10;
					cFlds._RequestRTFDataUpdated -= value11;
					cFlds._RequestDefaultValue -= value12;
					cFlds._DefaultValueChanged -= value13;
					cFlds._RequestLinkListButtonClick -= value14;
					cFlds._RequestRefreshAddEditItem -= value15;
					cFlds._RequestRefreshList -= value16;
					cFlds._RequestSendEmail -= value17;
					cFlds._ScannerTXTFileInfoChanged -= value18;
					cFlds._RequestOpenWebsite -= value19;
					cFlds._ImageChanged -= value20;
					cFlds._ImageMarkerUpdated -= value21;
					cFlds._TextBoxLookupTypeaheadValue -= value22;
				}
				// Assigning null ends with the old control already unhooked, and the second null
				// check then skips hooking. The property is left empty with nothing subscribed.
				__cFlds = value;
				cFlds = this.__cFlds;
				// While hooked, the control's event lists hold references to this object's
				// handlers. A control that outlives this object therefore keeps it reachable until
				// the control is replaced here or set to null.
				if (cFlds != null)
				{
					cFlds._TextBoxLostFocus += value2;
					cFlds._ComboBoxValueChanged += value3;
					cFlds._CheckBoxValueChanged += value4;
					cFlds._CheckedListBoxClick += value5;
					cFlds._ButtonClickBrowse += value6;
					cFlds._ButtonClickCustom += value7;
					cFlds._ButtonClickColor += value8;
					cFlds._ListBoxDoubleClick += value9;
					cFlds._RequestAddAttachments += value10;
					cFlds._RequestRTFDataUpdated += value11;
					cFlds._RequestDefaultValue += value12;
					cFlds._DefaultValueChanged += value13;
					cFlds._RequestLinkListButtonClick += value14;
					cFlds._RequestRefreshAddEditItem += value15;
					cFlds._RequestRefreshList += value16;
					cFlds._RequestSendEmail += value17;
					cFlds._ScannerTXTFileInfoChanged += value18;
					cFlds._RequestOpenWebsite += value19;
					cFlds._ImageChanged += value20;
					cFlds._ImageMarkerUpdated += value21;
					cFlds._TextBoxLookupTypeaheadValue += value22;
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_cNav")]
		private ctrlNav __cNav;

		/// <summary>
		/// Reading returns the stored navigator. Assigning moves eight navigator subscriptions,
		/// covering item selection, editing, viewing, filter updates, reload requests and
		/// text-search clearing, from the old ctrlNav to the new one, under the same instance lock
		/// as the other setters.
		/// </summary>
		internal virtual ctrlNav _cNav
		{
			get
			{
				return __cNav;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ctrlNav._ItemSelectedEventHandler value2 = this._cNav__ItemSelected;
				ctrlNav._NavFilterUpdatedEventHandler value3 = this._cNav__NavFilterUpdated;
				ctrlNav._RequestReloadDataEventHandler value4 = this._cNav__RequestReloadData;
				ctrlNav._ItemEditEventHandler value5 = this._cNav__ItemEdit;
				ctrlNav._ViewItemEventHandler value6 = this._cNav__ViewItem;
				ctrlNav._TextSearchClearedEventHandler value7 = this._cNav__TextSearchCleared;
				ctrlNav._RequestUserFilterUpdateEventHandler value8 = this._cNav__RequestUserFilterUpdate;
				ctrlNav._RequestUserFilterClearTempEventHandler value9 = this._cNav__RequestUserFilterClearTemp;
				// The same rule applies as for _cFlds: unhook from the previous navigator,
				// store the new one, then hook it. Null on either side skips that half.
				ctrlNav cNav = this.__cNav;
				if (cNav != null)
				{
					cNav._ItemSelected -= value2;
					cNav._NavFilterUpdated -= value3;
					cNav._RequestReloadData -= value4;
					cNav._ItemEdit -= value5;
					cNav._ViewItem -= value6;
					cNav._TextSearchCleared -= value7;
					cNav._RequestUserFilterUpdate -= value8;
					cNav._RequestUserFilterClearTemp -= value9;
				}
				__cNav = value;
				cNav = this.__cNav;
				if (cNav != null)
				{
					cNav._ItemSelected += value2;
					cNav._NavFilterUpdated += value3;
					cNav._RequestReloadData += value4;
					cNav._ItemEdit += value5;
					cNav._ViewItem += value6;
					cNav._TextSearchCleared += value7;
					cNav._RequestUserFilterUpdate += value8;
					cNav._RequestUserFilterClearTemp += value9;
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_fPage")]
		private fPage __fPage;

		/// <summary>
		/// Reading returns the stored page. Assigning moves 21 subscriptions from the old fPage to
		/// the new one: the standard Closing event plus 20 request events.
		/// </summary>
		internal virtual fPage _fPage
		{
			get
			{
				return __fPage;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Closing is typed as a CancelEventHandler, so _fPage_Closing receives a
				// CancelEventArgs whose Cancel flag the handler can set.
				System.ComponentModel.CancelEventHandler value2 = this._fPage_Closing;
				fPage._RequestDeduplicateTableEventHandler value3 = this._fPage__RequestDeduplicateTable;
				fPage._RequestEditRecordEventHandler value4 = this._fPage__RequestEditRecord;
				fPage._RequestSaveRecordEventHandler value5 = this._fPage__RequestSaveRecord;
				fPage._RequestSaveAddNewRecordEventHandler value6 = this._fPage__RequestSaveAddNewRecord;
				fPage._RequestPageModeNoneEventHandler value7 = this._fPage__RequestPageModeNone;
				fPage._RequestExportDataEventHandler value8 = this._fPage__RequestExportData;
				fPage._RequestImportDataEventHandler value9 = this._fPage__RequestImportData;
				fPage._RequestLoadNavigatorEventHandler value10 = this._fPage__RequestLoadNavigator;
				fPage._RequestOptionClickedEventHandler value11 = this._fPage__RequestOptionClicked;
				fPage._RequestPrintReportsEventHandler value12 = this._fPage__RequestPrintReports;
				fPage._RequestRebuildNavigatorStoredProcEventHandler value13 = this._fPage__RequestRebuildNavigatorStoredProc;
				fPage._RequestUpdateFieldFromLookupEventHandler value14 = this._fPage__RequestUpdateFieldFromLookup;
				fPage._RequestResaveTableEventHandler value15 = this._fPage__RequestResaveTable;
				fPage._RequestShowWorksheetEventHandler value16 = this._fPage__RequestShowWorksheet;
				fPage._RequestTextSearchByTableEventHandler value17 = this._fPage__RequestTextSearchByTable;
				fPage._RequestUpdateListColorsEventHandler value18 = this._fPage__RequestUpdateListColors;
				// The page's toggle-field-names event is routed to
				// _fEdit__RequestToggleFieldNames, the same method the _fEdit setter hooks. A
				// toggle from the page or from the edit form therefore runs one handler.
				fPage._RequestToggleFieldNamesEventHandler value19 = this._fEdit__RequestToggleFieldNames;
				fPage._RequestToggleDisplayParentOnTabEventHandler value20 = this._fPage__RequestToggleDisplayParentOnTab;
				fPage._RequestSetStorageFolderEventHandler value21 = this._fPage__RequestSetStorageFolder;
				// _fPage__RequestCustomColorFields is also hooked by the _fEdit setter.
				// Custom-color requests from either form reach the same code.
				fPage._RequestCustomColorFieldsEventHandler value22 = this._fPage__RequestCustomColorFields;
				// The local reuses the type's name. From here on, fPage in this setter means the
				// stored instance: first the old page while unhooking, then the new one after the
				// store.
				fPage fPage = this.__fPage;
				if (fPage != null)
				{
					fPage.Closing -= value2;
					fPage._RequestDeduplicateTable -= value3;
					fPage._RequestEditRecord -= value4;
					fPage._RequestSaveRecord -= value5;
					fPage._RequestSaveAddNewRecord -= value6;
					fPage._RequestPageModeNone -= value7;
					fPage._RequestExportData -= value8;
					fPage._RequestImportData -= value9;
					fPage._RequestLoadNavigator -= value10;
					fPage._RequestOptionClicked -= value11;
					fPage._RequestPrintReports -= value12;
					fPage._RequestRebuildNavigatorStoredProc -= value13;
					fPage._RequestUpdateFieldFromLookup -= value14;
					fPage._RequestResaveTable -= value15;
					fPage._RequestShowWorksheet -= value16;
					fPage._RequestTextSearchByTable -= value17;
					fPage._RequestUpdateListColors -= value18;
					fPage._RequestToggleFieldNames -= value19;
					fPage._RequestToggleDisplayParentOnTab -= value20;
					fPage._RequestSetStorageFolder -= value21;
					fPage._RequestCustomColorFields -= value22;
				}
				// A null value leaves the page slot empty, with the old page fully unhooked,
				// including its Closing subscription.
				__fPage = value;
				fPage = this.__fPage;
				if (fPage != null)
				{
					fPage.Closing += value2;
					fPage._RequestDeduplicateTable += value3;
					fPage._RequestEditRecord += value4;
					fPage._RequestSaveRecord += value5;
					fPage._RequestSaveAddNewRecord += value6;
					fPage._RequestPageModeNone += value7;
					fPage._RequestExportData += value8;
					fPage._RequestImportData += value9;
					fPage._RequestLoadNavigator += value10;
					fPage._RequestOptionClicked += value11;
					fPage._RequestPrintReports += value12;
					fPage._RequestRebuildNavigatorStoredProc += value13;
					fPage._RequestUpdateFieldFromLookup += value14;
					fPage._RequestResaveTable += value15;
					fPage._RequestShowWorksheet += value16;
					fPage._RequestTextSearchByTable += value17;
					fPage._RequestUpdateListColors += value18;
					fPage._RequestToggleFieldNames += value19;
					fPage._RequestToggleDisplayParentOnTab += value20;
					fPage._RequestSetStorageFolder += value21;
					fPage._RequestCustomColorFields += value22;
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_fEdit")]
		private fEdit __fEdit;

		/// <summary>
		/// Assigning moves five edit-form subscriptions. Validation before save and
		/// save-and-add-new go to handlers named for this slot. Print reports, field-name toggling
		/// and custom colors use methods that other setters also hook.
		/// </summary>
		internal virtual fEdit _fEdit
		{
            get
			{
				return __fEdit;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// _fEdit__RequestValidateBeforeSave is used only here. _nEdit hooks a different
				// validation method, so forms stored in the two slots are validated by different
				// code before saving.
				fEdit._RequestValidateBeforeSaveEventHandler value2 = this._fEdit__RequestValidateBeforeSave;
				fEdit._RequestSaveAddNewEventHandler value3 = this._fEdit__RequestSaveAddNew;
				fEdit._RequestPrintReportsEventHandler value4 = this._fEdit__RequestPrintReports;
				fEdit._RequestToggleFieldNamesEventHandler value5 = this._fEdit__RequestToggleFieldNames;
				fEdit._RequestCustomColorFieldsEventHandler value6 = this._fPage__RequestCustomColorFields;
				fEdit fEdit = this.__fEdit;
				if (fEdit != null)
				{
					fEdit._RequestValidateBeforeSave -= value2;
					fEdit._RequestSaveAddNew -= value3;
					fEdit._RequestPrintReports -= value4;
					fEdit._RequestToggleFieldNames -= value5;
					fEdit._RequestCustomColorFields -= value6;
				}
				// If the same fEdit instance were stored in both _fEdit and _nEdit, its
				// print-reports event would carry two subscriptions of _fEdit__RequestPrintReports
				// and run that handler twice.
				__fEdit = value;
				fEdit = this.__fEdit;
				if (fEdit != null)
				{
					fEdit._RequestValidateBeforeSave += value2;
					fEdit._RequestSaveAddNew += value3;
					fEdit._RequestPrintReports += value4;
					fEdit._RequestToggleFieldNames += value5;
					fEdit._RequestCustomColorFields += value6;
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_nEdit")]
		private fEdit __nEdit;

		/// <summary>
		/// Reading returns the second edit form. Assigning moves only two subscriptions: print
		/// reports goes to the same handler _fEdit uses, while validation before save goes to
		/// _nEdit__RequestValidateBeforeSave.
		/// </summary>
		internal virtual fEdit _nEdit
		{
			get
			{
				return __nEdit;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				fEdit._RequestPrintReportsEventHandler value2 = this._fEdit__RequestPrintReports;
				fEdit._RequestValidateBeforeSaveEventHandler value3 = this._nEdit__RequestValidateBeforeSave;
				// This setter subscribes nothing for _RequestSaveAddNew, _RequestToggleFieldNames
				// or _RequestCustomColorFields. An fEdit stored only here raises those events
				// without reaching this object.
				fEdit nEdit = this.__nEdit;
				if (nEdit != null)
				{
					nEdit._RequestPrintReports -= value2;
					nEdit._RequestValidateBeforeSave -= value3;
				}
				// Assigning null unhooks the two subscriptions from the previous form and leaves
				// the slot empty.
				__nEdit = value;
				nEdit = this.__nEdit;
				if (nEdit != null)
				{
					nEdit._RequestPrintReports += value2;
					nEdit._RequestValidateBeforeSave += value3;
				}
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_nFlds")]
		private ctrlFlds __nFlds;

		/// <summary>
		/// _nFlds subscribes exactly the same _cFlds__ handlers as _cFlds. Edits, lookups,
		/// attachments and image changes from either field control therefore go through one shared
		/// code path. A handler added to only one of these two setters would make the two controls
		/// behave differently.
		/// </summary>
		internal virtual ctrlFlds _nFlds
		{
			get
			{
				return __nFlds;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ctrlFlds._TextBoxLostFocusEventHandler value2 = this._cFlds__TextBoxLostFocus;
				ctrlFlds._ComboBoxValueChangedEventHandler value3 = this._cFlds__ComboBoxValueChanged;
				ctrlFlds._CheckBoxValueChangedEventHandler value4 = this._cFlds__CheckBoxValueChanged;
				ctrlFlds._CheckedListBoxClickEventHandler value5 = this._cFlds__CheckedListBoxClick;
				ctrlFlds._ButtonClickBrowseEventHandler value6 = this._cFlds__ButtonClickBrowse;
				ctrlFlds._ButtonClickCustomEventHandler value7 = this._cFlds__ButtonClickCustom;
				ctrlFlds._ButtonClickColorEventHandler value8 = this._cFlds__ButtonClickColor;
				ctrlFlds._ListBoxDoubleClickEventHandler value9 = this._cFlds__ListBoxDoubleClick;
				ctrlFlds._RequestAddAttachmentsEventHandler value10 = this._cFlds__RequestAddAttachments;
				ctrlFlds._RequestRTFDataUpdatedEventHandler value11 = this._cFlds__RequestRTFDataUpdated;
				ctrlFlds._RequestDefaultValueEventHandler value12 = this._cFlds__RequestDefaultValue;
				ctrlFlds._DefaultValueChangedEventHandler value13 = this._cFlds__DefaultValueChanged;
                ctrlFlds._RequestLinkListButtonClickEventHandler value14 = this._cFlds__RequestLinkListButtonClick;
				ctrlFlds._RequestRefreshAddEditItemEventHandler value15 = this._cFlds__RequestRefreshAddEditItem;
				ctrlFlds._RequestRefreshListEventHandler value16 = this._cFlds__RequestRefreshList;
				ctrlFlds._RequestSendEmailEventHandler value17 = this._cFlds__RequestSendEmail;
				ctrlFlds._ScannerTXTFileInfoChangedEventHandler value18 = this._cFlds__ScannerTXTFileInfoChanged;
				ctrlFlds._RequestOpenWebsiteEventHandler value19 = this._cFlds__RequestOpenWebsite;
				ctrlFlds._ImageChangedEventHandler value20 = this._cFlds__ImageChanged;
				ctrlFlds._ImageMarkerUpdatedEventHandler value21 = this._cFlds__ImageMarkerUpdated;
				ctrlFlds._TextBoxLookupTypeaheadValueEventHandler value22 = this._cFlds__TextBoxLookupTypeaheadValue;
				// Detach from the previous _nFlds before storing the new one. Because the handlers
				// are shared with ctrlFlds, removing them here does not affect the
				// subscriptions held by ctrlFlds.
				ctrlFlds nFlds = this.__nFlds;
				if (nFlds != null)
				{
					nFlds._TextBoxLostFocus -= value2;
					nFlds._ComboBoxValueChanged -= value3;
					nFlds._CheckBoxValueChanged -= value4;
					nFlds._CheckedListBoxClick -= value5;
					nFlds._ButtonClickBrowse -= value6;
					nFlds._ButtonClickCustom -= value7;
					nFlds._ButtonClickColor -= value8;
					nFlds._ListBoxDoubleClick -= value9;
					nFlds._RequestAddAttachments -= value10;
					nFlds._RequestRTFDataUpdated -= value11;
					nFlds._RequestDefaultValue -= value12;
					nFlds._DefaultValueChanged -= value13;
					nFlds._RequestLinkListButtonClick -= value14;
					nFlds._RequestRefreshAddEditItem -= value15;
					nFlds._RequestRefreshList -= value16;
					nFlds._RequestSendEmail -= value17;
					nFlds._ScannerTXTFileInfoChanged -= value18;
					nFlds._RequestOpenWebsite -= value19;
					nFlds._ImageChanged -= value20;
					nFlds._ImageMarkerUpdated -= value21;
					nFlds._TextBoxLookupTypeaheadValue -= value22;
				}
				// Storing one ctrlFlds instance in both _cFlds and _nFlds would subscribe each
				// shared handler twice on it, so every event from that control would run its
				// handler twice.
				__nFlds = value;
				nFlds = this.__nFlds;
				if (nFlds != null)
				{
					nFlds._TextBoxLostFocus += value2;
					nFlds._ComboBoxValueChanged += value3;
					nFlds._CheckBoxValueChanged += value4;
					nFlds._CheckedListBoxClick += value5;
					nFlds._ButtonClickBrowse += value6;
					nFlds._ButtonClickCustom += value7;
					nFlds._ButtonClickColor += value8;
					nFlds._ListBoxDoubleClick += value9;
					nFlds._RequestAddAttachments += value10;
					nFlds._RequestRTFDataUpdated += value11;
					nFlds._RequestDefaultValue += value12;
					nFlds._DefaultValueChanged += value13;
					nFlds._RequestLinkListButtonClick += value14;
					nFlds._RequestRefreshAddEditItem += value15;
					nFlds._RequestRefreshList += value16;
					nFlds._RequestSendEmail += value17;
					nFlds._ScannerTXTFileInfoChanged += value18;
					nFlds._RequestOpenWebsite += value19;
					nFlds._ImageChanged += value20;
					nFlds._ImageMarkerUpdated += value21;
					nFlds._TextBoxLookupTypeaheadValue += value22;
				}
			}
		}

		/// <summary>
		/// False until assigned, like the other flags here.
		/// </summary>
		internal bool _frmIsOpen;

		private string _navSearchFilter;

		internal string _customFieldColor;

		internal string _coloredFields;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_dlg")]
		private baseDlg __dlg;

		/// <summary>
		/// Both accessors go straight to primaryDialogField, and no events are hooked. Assigning
		/// only stores the reference under the instance lock, and reading returns whatever was last
		/// stored, or null.
		/// </summary>
		internal virtual baseDlg _dlg
		{
			get
			{
				return this.primaryDialogField;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this.primaryDialogField = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_sheet")]
		private ctrlSheet __sheet;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("AlternateDialog")]
		private baseDlg __altDlg;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("_altSheet")]
		private ctrlSheet __altSheet;

		internal string _tableName;

		internal string _fldNames;

		internal string _fldLabels;

		internal string _fldTypes;

		internal string _fldLengths;

		internal string _fldFormats;

		internal string _fldRequired;

		internal string _fldVisible;

		internal string _fldCalcs;

		internal string _fldControls;

		internal string _fldButtons;

        internal string _fldWidths;

		internal string _fldGroups;

		internal string _fldSections;

		internal string _navigatorFld;

		internal string _copyField;

		internal string _dupCheckFld;

		internal string _colorFld;

		internal string _colorFields;

		internal string _autoNumField;

		internal string _autoNumFieldType;

		internal int _autoNumStart;

		internal bool _autoNumIsItem;

		internal bool _autoNumIncrementOnCopy;

		internal string _column2Field;

		internal string _crossLinkFld;

		internal string _defSort;

		internal bool _allowEditWithoutParentKey;

		internal bool _allowEnterToTabDown;

		internal string _imageDirectory;

		internal bool _isEditor;

		private string _loadedFilter;

		private string _loadedRecordKeyID;

		private bool _useStickyNotes;

		internal string _stickyNoteKeyFld;

		internal string _defLabelTemplate;

		internal string _formTitle;

		internal int _defaultColumnWidth;

        internal int _defaultColumnWidth2;

		internal string _filterFields;

		private bool _isChildTable;

		private bool _isParentTable;

		internal string _parentTable;

		internal string _parentKeyFld;

		internal string _parentNavFld;

		internal string _parentRecordKeyID;

		internal string _childTables;

		private string[] _childTbls;

		internal string _optionBtns;

		internal string _optionSheetBtns;

		internal string _newItemOptions;

		internal string _newItemSelection;

		internal string _customEditOptions;

		internal string _altSectionKey;

		internal bool _IsShowingPartialForm;

		private bool _clrsDisabled;

		private string _clrValues;

		private string _clrLabels;

		internal string _typeAheadFields;

		internal bool _hasTypeAheads;

		private TypeAheadLists[] _TAData;

		internal bool _isValidatingDataEntry;

		internal string _condFmtValueField;

		private bool _condFormattingEnabled;

		private bool _condFmtApplyColorsToBackground;

		private bool _condFmtLockFieldValues;

		private string _condFmtFieldNames;

		private string _condFmtFieldValues;

		private string _condFmtFieldColors;

		internal string _storageField;

		private string _storageLabel;

		internal string _storageFolderSetting;

		private string _storageFolder;

		/// <summary>
		/// The field that _dlg actually reads and writes. Code that sets it directly gets the same
		/// result as assigning _dlg, since that setter hooks no events.
		/// </summary>
		[AccessedThroughProperty("_dlg")]
		private baseDlg primaryDialogField;

		[AccessedThroughProperty("AlternateDialog")]
		private baseDlg dialogField;
	}
}
