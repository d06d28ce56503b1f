/*
 * Provides an Excel worksheet function, registered through an Add-in Express XLL module, that
 * checks a bond identifier, a field list and an optional date. It then works out the calling
 * cell's workbook and sheet and hands the request to LoadBondPipe, returning the identifier to the
 * cell. InitializeComponent builds the category, function and parameter descriptors that Excel
 * shows. XLLContainer holds the function body and reaches the running module through
 * CurrentInstance.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using AddinExpress.MSO;
using RenmeRia.Pipe;
using MouseKeyboardLibrary;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace RenmeRia
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class BVXLL : ADXXLLModule
	{
		#region ADX-Designed Code
		private AddinExpress.MSO.ADXExcelFunctionCategory RenmeRia;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor LoadBondUDF;
		private AddinExpress.MSO.ADXExcelParameterDescriptor CusipParam;
		private AddinExpress.MSO.ADXExcelParameterDescriptor fieldNamesParam;
		private AddinExpress.MSO.ADXExcelParameterDescriptor hepDateParam;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public BVXLL()
			: base()
		{
			// The following call is required by the Add-in Express designer
			InitializeComponent();
		}
		// only for internal Add-in Express needs
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RenmeRia = new AddinExpress.MSO.ADXExcelFunctionCategory(this.components);
			this.LoadBondUDF = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
			this.CusipParam = new AddinExpress.MSO.ADXExcelParameterDescriptor(this.components);
			this.fieldNamesParam = new AddinExpress.MSO.ADXExcelParameterDescriptor(this.components);
			this.hepDateParam = new AddinExpress.MSO.ADXExcelParameterDescriptor(this.components);
			// 
			// RenmeRia
			// 
			this.RenmeRia.CategoryName = "RenmeRia";
			this.RenmeRia.FunctionDescriptors.Add(this.LoadBondUDF);
			// 
			// LoadBondUDF
			// 
			this.LoadBondUDF.Description = "Load bond information from RenmeRia";
			this.LoadBondUDF.FunctionName = "BV_LoadBond";
			this.LoadBondUDF.ParameterDescriptors.Add(this.CusipParam);
			this.LoadBondUDF.ParameterDescriptors.Add(this.fieldNamesParam);
			this.LoadBondUDF.ParameterDescriptors.Add(this.hepDateParam);
			// 
			// CusipParam
			// 
			this.CusipParam.AcceptAsArray = false;
			this.CusipParam.Description = "The 9 character CUSIP of the bond you wish to load";
			this.CusipParam.ParameterName = "cusip";
			// 
			// fieldNamesParam
			// 
			this.fieldNamesParam.AcceptAsArray = false;
			this.fieldNamesParam.Description = "A comma separated list of bond information fields to include";
			this.fieldNamesParam.ParameterName = "fieldnames";
			// 
			// hepDateParam
			// 
			this.hepDateParam.Description = "The date to use for estimated historical prices";
			this.hepDateParam.ParameterName = "hepDate";
			// 
			// BVXLL
			// 
			this.AddinName = "RenmeRia";
		}
		public override System.ComponentModel.IContainer GetContainer()
		{
			// Creates the container on demand if it has not been built yet, so callers always get
			// a non-null container.
			if (this.components == null)
				this.components = new System.ComponentModel.Container();
			return this.components;
		}

		/// <summary>
		/// COM registration and unregistration pass the type straight to the base module's XLL
		/// registration routines.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunction]
		public static void RegisterXLL(Type t)
		{
			ADXXLLModule.RegisterXLLInternal(t);
		}
		[System.Runtime.InteropServices.ComUnregisterFunction]
		public static void UnregisterXLL(Type t)
		{
			ADXXLLModule.UnregisterXLLInternal(t);
		}
		public static new BVXLL CurrentInstance
		{
			get
			{
				return ADXXLLModule.CurrentInstance as BVXLL;
			}
		}
		#endregion

		#region UDF Method Definitions
		/// <summary>
		/// For internal Add-in Express needs: please don't remove this class
		/// </summary>
		internal static class XLLContainer
		{
			internal static BVXLL Module
			{
				get
				{
					return ADXXLLModule.CurrentInstance as BVXLL;
				}
			}
            public static object BV_LoadBond(object cusip = null, object fieldnamesStr = null, object hepDate = null)
            {
				if ((cusip is string) && (fieldnamesStr is string))
				{
					// The identifier must be exactly 9 characters. The function wizard gets a
					// readable message, while a worksheet cell gets #VALUE!.
					if (cusip.ToString().Length < 9 || cusip.ToString().Length > 9)
					{
						return Module.IsInFunctionWizard ? (object)"The CUSIP must be a 9 character string" : (object)AddinExpress.MSO.ADXExcelError.xlErrorValue;
					}

					// A non-empty date is checked only for a length of 10, matching MM/DD/YYYY.
					// Its content is not parsed here.
					if (hepDate.ToString().Length > 0)
					{
						if (hepDate.ToString().Length != 10)
						{
							return Module.IsInFunctionWizard ? (object)"The historical estimated price date must be in the format of MM/DD/YYYY" : (object)AddinExpress.MSO.ADXExcelError.xlErrorValue;
						}
					}

					// get caller worksheet of this UDF
					ADXExcelRef addr = Module.CallWorksheetFunction(ADXExcelWorksheetFunction.Caller) as ADXExcelRef;
					string fullLoc = addr.ConvertToA1Style();
					string bookname = null, sheetname = null;

					// remove single quotes
					if(fullLoc.Substring(0,1)=="'"){
						// A quoted reference such as 'Book]S'!$A$1 keeps only the text between the
						// quotes: with the last quote at index 5, Substring(1, 4) gives "[B]S"
						// from "'[B]S'!$A$1".
						fullLoc = fullLoc.Substring(1,fullLoc.LastIndexOf("'")-1);
					}
					else{
						// An unquoted reference drops everything from "!" onward, so "[B]S!$A$1"
						// becomes "[B]S".
						fullLoc = fullLoc.Substring(0,fullLoc.LastIndexOf("!")); 
					}
					// grab workbook name
					if(fullLoc.IndexOf("[") > -1){
						// The text inside the brackets is the workbook name, and the text after
						// "]" is the sheet. Without brackets the whole string is the book, and
						// sheetname stays null.
						Match m = Regex.Match(fullLoc, @"\[([^\]]*)\]");
						bookname = m.Groups[1].ToString();
						sheetname = fullLoc.Substring(fullLoc.IndexOf("]") + 1, fullLoc.Length - fullLoc.IndexOf("]") - 1);
			        }
					else{
						bookname = fullLoc;
					}

					ADXExcelRef range = new ADXExcelRef(addr.RowFirst, addr.RowLast, addr.ColumnFirst, addr.ColumnLast, addr.SheetId, true);

					// A request is added only while the pipe holds fewer than 500 calls. Past
					// that, the cell still shows the identifier, but nothing is queued.
					if (LoadBondPipe.getCalls().Count < 500)
					{
						LoadBondPipe.addCall(cusip.ToString(), fieldnamesStr.ToString(), hepDate.ToString(), range, bookname, sheetname);
					}

					return cusip.ToString();
				}
				else
				{
					if (Module.IsInFunctionWizard)
					{
						// If the field names are a string, the identifier must be the argument
						// that failed the type check.
						return (fieldnamesStr is string) ? (object)"The CUSIP must be a 9 character string" : (object)"The field names must be a comma deliminated string";
					}

					return AddinExpress.MSO.ADXExcelError.xlErrorValue;
				}
            }
		}
		#endregion
	}

}
