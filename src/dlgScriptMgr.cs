using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6;

internal partial class dlgScriptMgr : baseDlg
{

	private string _currentScript;
	private string _currentConn;
	private string _scriptFile;
	private ArrayList _systemTableList;
	private string _accessDBPwd;

	public dlgScriptMgr() : base()
	{
		this._currentScript = "";
		this._currentConn = "";
		this._scriptFile = "";
		this._accessDBPwd = "";
		//This call is required by the designer.
		this.InitializeComponent();
		this.ToolStrip1.Items.Add("Open Script", null, (s, e) => this.OpenScript()).Font = this.btnRun.Font;
		this.ToolStrip1.Items.Add("Save Script", null, (s, e) => this.SaveScript()).Font = this.btnRun.Font;
	}

	internal bool ShowScriptManager(ref string qryScript, string connectionString, ArrayList systemTableList, string accessDBPwd, string sampleScriptPath = "")
	{
		this._retValue = false;
		this._currentConn = connectionString;
		this._systemTableList = systemTableList;
		this._accessDBPwd = accessDBPwd;
		this._isClosing = false;

		try
		{
			this._allowEnterToCloseForm = false;
			// The trailing dot seems to act as a prefix for other names, going by its form.
			this._myName = "ScriptManager.";
			this.lblConn.Text = "Connected To: " + mData.CurrentDatabase;
			this.txtScript.Text = qryScript;
			this.txtScript.Select();

			// show form to user
			if (this.ShowDialog() == DialogResult.OK)
			{
				// The edited text goes back to the caller only when the dialog closes with OK. Any
				// other close leaves qryScript unchanged and returns false.
				qryScript = this.txtScript.Text;
				this._retValue = true;
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			this._retValue = false;
			mData.WriteToLog(ref exc, true, "");
		}

		return this._retValue;

	}

	private void ShowQueryBuilder()
	{
		string currentQueryText;
		string tableName;
		string fieldType;

		currentQueryText = this.txtScript.Text;
		tableName = "";
		fieldType = "";

		try
		{
			// display the query builder
			if (mData.ShowQueryBuilder(ref currentQueryText, ref tableName, ref fieldType, mData.CurrentDatabaseType, this._currentConn))
			{
				// set query text
				this.txtScript.Text = currentQueryText;
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			mData.WriteToLog(ref exc, true, "");
		}

	}

	private void RunScript()
	{
		string query;
		int recordsAffected;
		string scriptResults;
		bool createWorksheet;

		query = this.txtScript.Text.Trim();
		recordsAffected = 0;
		scriptResults = "";

		try
		{
			this.txtResults.Text = "";
			if (query.Length > 0)
			{
				// @NOW is replaced with the current UTC time as an OLE Automation day count, such
				// as 45000.5 for noon, written with a dot whatever the culture.
				if (query.Contains("@NOW"))
				{
					// replace @NOW with the current UTC date as an OLE Automation date

					string OADateTimeString;
					var dt = DateTime.Now;
					dt = dt.ToUniversalTime();
					OADateTimeString = dt.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture);
					query = query.Replace("@NOW", OADateTimeString);
				}


				// ToUpper is used only for matching the leading keyword; the statement itself runs
				// with its original casing. The order of the tests matters because each later
				// prefix is checked only when the earlier ones fail.
				if (query.ToUpper().StartsWith("SELECT"))
				{
					// it is a QUERY RETURNING Records
					// prompt tokens (@TEXT, @DATE, ...) are filled in by the user first; cancel leaves it unrun
					using (var qryPrompt = new dlgQryPrompt())
						if (!qryPrompt.PromptUserWithQuery(ref query, this._currentConn, mData.DatabaseTypeFromConnectionString(ref this._currentConn), gBase.UserValueByKeyOrName("", "", true))) return;

					string qTableName = mData.ReadTableNameFromQuery(query, false);
					string errorMessageReturned = "";
					// Run the Query
					DataTable dt = gData.ReadDataTable(this._currentConn, query, errorMessageReturned, qTableName, "", "", "", "", "", 0);
					if (!ReferenceEquals(dt, null))
					{

						// if there are records, display them
						scriptResults = "No Data Found";
						if (dt.Rows.Count > 0)
						{
							int recs = dt.Rows.Count;
							string recsForDisplay = Strings.FormatNumber(recs, 0, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault);
							scriptResults = recsForDisplay + " Rows Found";
							createWorksheet = true;
							// The worksheet opens without asking up to 5000 rows; above that the
							// user is asked first.
							if (recs > 5000)
							{
								createWorksheet = MessageBox.Show("There are " + recsForDisplay + " records in the results... Do you want to open it in the worksheet?", "Open Worksheet?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
							}

							if (createWorksheet)
							{
								// create a worksheet and open a window with the data
								mData.ShowWorksheet(ref dt, qTableName, true, "Query Results for " + qTableName);
							}

						}

					}

				}
				else if (query.ToUpper().StartsWith("REFRESH TABLE"))
				{
					// refresh query data for a given table name
					string tableName = query.Substring("REFRESH TABLE".Length).Trim();
					if (tableName.Length > 0)
					{
						bool appObjOpen = false;
						objTbl tbl = gBase.ReferenceToTableObject(ref appObjOpen, tableName);
						if (!ReferenceEquals(tbl, null))
						{
							// re save table
							tbl.ResaveTable("", true, false, "");

							// close if needed
							if (appObjOpen == false)
							{
								gBase.CloseAppObject(tableName);
								tbl = null;
							}

						}

					}

				}
				else if (query.ToUpper().StartsWith("@RUN("))
				{
					// simulate &run with no variables supported
					query = query.Replace("@RUN(", "");
					// This strips the wrapper, but the stripped text is not executed in this
					// branch, and every ")" in the text is removed, not just the closing one.
					query = query.Replace(")", "");
				}
				else if (query.ToUpper().StartsWith("IMPORT INTO"))
				{
					// import records into a certain table, will open that table

					// read from end of statement for ability to use spaces in physical table name
					string tableName = query.Substring("Import Into".Length).Trim();
					if (tableName.Length > 0)
					{
						bool appObjOpen = false;
						objTbl tbl = gBase.ReferenceToTableObject(ref appObjOpen, tableName);
						if (!ReferenceEquals(tbl, null))
						{
							tbl.ImportData(true);
							if (appObjOpen == false)
							{
								// close when done
								gBase.CloseAppObject(tableName);
								tbl = null;
							}

						}

					}

				}
				else if (query.ToUpper().StartsWith("EXPORT FROM"))
				{
					// export records from a certain table, will open that table

					// read from end of statement for ability to use spaces in physical table name
					string tableName = query.Substring("Export From".Length).Trim();
					if (tableName.Length > 0)
					{
						bool appObjOpen = false;
						objTbl tbl = gBase.ReferenceToTableObject(ref appObjOpen, tableName);
						if (!ReferenceEquals(tbl, null))
						{
							tbl.ExportData();
							if (appObjOpen == false)
							{
								// close when done
								gBase.CloseAppObject(tableName);
								tbl = null;
							}

						}

					}

				}
				else if (query.ToUpper().StartsWith("UPDATE") || query.ToUpper().StartsWith("INSERT INTO") || query.ToUpper().StartsWith("DELETE FROM"))
				{
					// execute the action query as a test run (rolled back)
					recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query, true, true);

					// A negative count from ExecuteUpdateQuery is treated as an error throughout
					// this method. A non-negative count on this first call is taken as the test
					// count that the user is asked to confirm.
					if (recordsAffected < 0)
					{
						scriptResults = "Results = ERROR!";
					}
					else if (query.ToUpper().StartsWith("UPDATE"))
					{
						// Above 9000 rows the message states that the change has already been
						// applied and no confirmation is asked. Keep this branch ahead of the
						// confirmation branch, or the user would be asked to run the statement a
						// second time.
						if (recordsAffected > 9000)
						{
							recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
							scriptResults = "The number of rows affected (" + recordsAffected.ToString() + ") exceeded " + Environment.NewLine + "the number of locks for this table; consequently the 'test run' for the query was " + Environment.NewLine + "skipped and the UPDATE was applied.  If you do NOT want this change for all of these " + Environment.NewLine + "records, re-write the query to reverse these changes.";
						}
						else if (recordsAffected > 0)
						{

							scriptResults = "Results = " + recordsAffected.ToString() + " Record(s) Updated";
							this.txtResults.Text = "If run, this will update " + recordsAffected.ToString() + " Record(s)";

							// ask user if they want to run it
							if (MessageBox.Show("Do you want to run this statement?", "Run Query?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								// they do, so run it
								recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
								if (recordsAffected < 0)
								{
									MessageBox.Show("An error running the query has occurred; please close this dialog and view the data in the worksheet to see what was affected.", "Unknown Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									// success
									scriptResults = scriptResults + Environment.NewLine + "Query Successful!";
								}

							}
							else
							{
								// they said no, so clear all except info on record count
								scriptResults = recordsAffected.ToString() + " Record(s) Tested.";
							}


						}
						else
						{
							scriptResults = "No Records Found";
						}

					}
					else
					{
						// insert and delete queries
						if (recordsAffected > 0)
						{

							scriptResults = "Results = " + recordsAffected.ToString() + " Record(s) Updated";
							this.txtResults.Text = "If run, this will update " + recordsAffected.ToString() + " Record(s)";

							// ask user if they want to run it
							if (MessageBox.Show("Do you want to run this statement?", "Run Query?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								// they do, so run it
								recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
								if (recordsAffected < 0)
								{
									MessageBox.Show("An error running the query has occurred; please close this dialog and view the data in the worksheet to see what was affected.", "Unknown Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									// success
									scriptResults = scriptResults + Environment.NewLine + "Query Successful!";
								}

							}

						}
						else
						{
							scriptResults = "No Records Found";
						}
					}

				}
				else if (query.ToUpper().StartsWith("ALTER ") || query.ToUpper().StartsWith("DROP "))
				{
					// Schema Update type queries
					string dbType = mData.DatabaseTypeFromConnectionString(ref this._currentConn);

					if (dbType == mData.FileTypeAccess)
					{
						// execute the Alter Table Action
						recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
						scriptResults = recordsAffected < 0 ? "Results = ERROR!" : "Schema Successfully Updated";
					}
					else if (dbType == mData.FileTypeSQL || dbType == mData.FileTypeSQLEXP)
					{
						// execute the Alter Table Action
						recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
						scriptResults = recordsAffected < 0 ? "SQL SYNTAX:" + Environment.NewLine + "" + Environment.NewLine + "sp_rename 'table_name', 'new_table_name';" + Environment.NewLine + "sp_rename '[databaseName].[dbo].[tableName].columnName', 'new_column_name', 'COLUMN'" : "Schema Successfully Updated";
					}
					else if (dbType == mData.FileTypeSQLite)
					{
						recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
						scriptResults = recordsAffected < 0 ? "SQLite SYNTAX:" + Environment.NewLine + "" + Environment.NewLine + "ALTER TABLE <name> RENAME TO <new name>" + Environment.NewLine + "ALTER TABLE <name> RENAME COLUMN <currentcolumn> TO <newColumn>" + Environment.NewLine + "ALTER TABLE <name> ADD COLUMN columnName type(size)" : "Schema Successfully Updated";
					}
					else
					{
						scriptResults = "You cannot use a Schema Update command on this type of database.";
					}

					// if it's a drop action, command entered should look like:
					// DROP [Table | column] [tableName | ColumnName]
					//    Note the space between action and command
					if (query.ToUpper().StartsWith("DROP ") && recordsAffected > -1)
					{
						// dropping table or column, close the table
						string tableName = query.Substring("DROP TABLE".Length + 1).Trim();
						if (!tableName.Contains(" "))
						{
							// safe name
							gBase.CloseAppObject(tableName);
						}

					}


				}
				else
				{
					// try to run as is
					recordsAffected = gData.ExecuteUpdateQuery(this._currentConn, query);
					// Only a negative count is an error; a statement that affects no rows still ran.
					scriptResults = recordsAffected < 0 ? "Results = ERROR!" : recordsAffected.ToString() + " Record(s) Affected";
				}

			}

			this.txtResults.Text = scriptResults;

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			mData.WriteToLog(ref exc, true, "");
		}

	}

	private string CopyDataTableToText(ref DataTable dtTable)
	{
		string retValue = "";
		int PAD_AMT = 3;
		object[,] dtValues = null;
		int[] colWidths = null;
		string[] colFormat = null;
		int r = 0;
		int c = 0;

		try
		{
			// Row 0 holds the column names, so rows are offset by one; the column bound is
			// Columns.Count - 1, giving exactly one slot per column. With no columns the arrays
			// are empty and only blank lines come out.
			dtValues = new object[dtTable.Rows.Count + 1, dtTable.Columns.Count - 1 + 1];
			colWidths = new int[dtValues.GetUpperBound(1) + 1];
			colFormat = new string[dtValues.GetUpperBound(1) + 1];

			// copy column names
			for (c = 0; c <= dtTable.Columns.Count - 1; c++)
			{
				dtValues[0, c] = dtTable.Columns[c].ColumnName;
				colWidths[c] = dtValues[0, c].ToString().Length;
				// Every column starts as "number" and turns "text" once any cell fails IsNumeric.
				// An all-numeric column is right-aligned, but the header row is aligned the same
				// way, so a text header is right-aligned in a numeric column.
				colFormat[c] = "number";
			}

			// Now copy all of the data into the values array making sure
			// that the colWidths array is resized...
			for (r = 0; r <= dtTable.Rows.Count - 1; r++)
			{
				for (c = 0; c <= dtTable.Columns.Count - 1; c++)
				{
					string retVal = dtTable.Rows[r][c].ToString();
					dtValues[r + 1, c] = retVal;
					if (retVal.Length > colWidths[c])
					{
						colWidths[c] = retVal.Length;
					}

					if (!Versioned.IsNumeric(retVal))
					{
						colFormat[c] = "text";
					}

				}

			}

			// create text lines
			int maxRows = dtValues.GetUpperBound(0);
			for (r = 0; r <= maxRows; r++)
			{
				int maxCols = dtValues.GetUpperBound(1);
				for (c = 0; c <= maxCols; c++)
				{
					string colText = dtValues[r, c].ToString();
					if (Operators.CompareString(colFormat[c], "number", false) == 0)
					{
						// Width is the longest cell or header plus PAD_AMT. A column whose longest
						// value is 7 characters takes 10, so numbers line up on their right edge.
						colText = colText.PadLeft(colWidths[c] + PAD_AMT);
					}
					else
					{
						colText = colText.PadRight(colWidths[c] + PAD_AMT);
					}

					// The text is built by repeated concatenation, so the cost grows with the
					// square of the output size on large tables.
					retValue = retValue + colText;
				}

				retValue = retValue + Environment.NewLine;
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			// On any failure the partial text is dropped and an empty string is returned, so
			// callers cannot tell a failure from an empty result.
			retValue = "";
			mData.WriteToLog(ref exc, true, "");
		}
		finally
		{
			dtValues = null;
			colWidths = null;
			colFormat = null;
		}

		return retValue;

	}

	private void SaveScript()
	{
		string scriptText = this.txtScript.Text.Trim();
		string newfileName;

		try
		{
			if (scriptText.Length > 0)
			{

				// The last argument differs from the one passed to ShowOpenDialog; an empty return
				// means the user cancelled and nothing is written.
				newfileName = gDialogs.ShowSaveDialog("Save Script As...", ".txt", "", "", true);
				if (newfileName.Length > 0)
				{
					// save txt
					this._currentScript = newfileName;
					File.WriteAllText(this._currentScript, scriptText);
				}

			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			mData.WriteToLog(ref exc, true, "");
		}

	}

	private void OpenScript()
	{
		string scriptText = this.txtScript.Text.Trim();
		string newfileName;

		try
		{
			// The save prompt appears only if the script has text. Declining it discards the
			// current text once a file is opened.
			if (scriptText.Length > 0)
			{
				if (MessageBox.Show("Do you want to save this script?", "Save Script?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.SaveScript();
				}
			}

			newfileName = gDialogs.ShowOpenDialog("Open Script File", ".txt", "");
			if (newfileName.Length > 0)
			{
				// read txt file
				this._currentScript = newfileName;
				this.txtScript.Text = File.ReadAllText(this._currentScript);
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			mData.WriteToLog(ref exc, true, "");
		}

	}

	private void btnQryBldr_Click(object sender, EventArgs e)
	{
		try
		{
			// show the query builder for the active database
			this.ShowQueryBuilder();
		}
		catch (Exception)
		{
		}

	}

	private void btnRun_Click(object sender, EventArgs e)
	{
		try
		{
			// run the current script
			this.RunScript();
		}
		catch (Exception)
		{
		}

	}

	private void txtScript_TextChanged(object sender, EventArgs e)
	{
		// clear statement results
		this.txtResults.Text = "";
	}

	private void miDeleteOrphanChild_Click(object sender, EventArgs e)
	{
		// The sample goes into txtClipboard, not txtScript, so it never runs until it is copied
		// into the script box.
		this.txtClipboard.Text = "DELETE FROM <child_table> LEFT JOIN <parent_table> ON <child_Table>.<parent_KeyID> = <parent_table>.KeyID WHERE <parent_table>.KeyID IS NULL";
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		try
		{
			// OK needs a script that is more than whitespace.
			if (this.ValidateInput() == true)
			{
				this._isClosing = true;
				this.DialogResult = DialogResult.OK;
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			mData.WriteToLog(ref exc, true, "");
		}

	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		try
		{
			// close the dialog
			this._isClosing = true;
			this.DialogResult = DialogResult.Cancel;
		}
		catch (Exception)
		{
		}

	}

	private bool ValidateInput()
	{
		bool retVal = false;

		try
		{
			// check script length
			if (this.txtScript.Text.Trim().Length > 0)
			{
				retVal = true;
			}
			else
			{
				MessageBox.Show("Please enter a Script.", "No Script", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.txtScript.Select();
			}

		}
		catch (Exception ex)
		{
			Exception exc = ex;
			retVal = false;
			mData.WriteToLog(ref exc, true, "");
		}

		return retVal;

	}

}
