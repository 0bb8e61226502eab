/*
 * Declares a small set of Excel COM interfaces and enums in Excel's own namespace: create
 * workbooks, reach their sheets, add sheets, save copies and close workbooks in a running Excel.
 * Each interface is a ComImport stub whose Guid names the real Excel interface. TypeIdentifier
 * lets the runtime treat it as the same type as the identically identified interface in any other
 * assembly. Only the members declared here can be called. Calls go to Excel by dispatch ID, and
 * Optional VARIANT parameters may be omitted or passed Type.Missing. A typical path is
 * Workbooks.Add for a Workbook, then its Worksheets collection, then SaveCopyAs, then
 * Workbooks.Close.
 */
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Workbook collection
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
[global::System.Reflection.DefaultMember("_Default")]
[global::System.Runtime.InteropServices.Guid("000208DB-0000-0000-C000-000000000046")]
[global::System.Runtime.InteropServices.TypeIdentifier]
public interface Workbooks : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Returns the owning Excel application as a COM interface; the Application interface here
        /// declares no members, so the result can only be held or passed on.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(148)]
        Microsoft.Office.Interop.Excel.Application Application
        {
            // InternalCall means the accessor has no managed body and the runtime routes it
            // through COM interop; MarshalAs Interface wraps the returned native pointer as the
            // typed interface.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(148)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Adds a new workbook programmatically
        /// </summary>
        [global::System.Runtime.InteropServices.LCIDConversion(1)]
        [global::System.Runtime.InteropServices.DispId(181)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        Microsoft.Office.Interop.Excel.Workbook Add([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Template);

        /// <summary>
        /// Closes the all the workbooks in the collection
        /// </summary>
        [global::System.Runtime.InteropServices.LCIDConversion(0)]
        [global::System.Runtime.InteropServices.DispId(277)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Close();
    }

    /// <summary>
    /// Workbook
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
[global::System.Runtime.InteropServices.Guid("000208DA-0000-0000-C000-000000000046")]
[global::System.Runtime.InteropServices.TypeIdentifier]
public interface _Workbook
    {
        /// <summary>
        /// Saves a copy of the specified workbook with another filename
        /// </summary>
        /// <param name="Filename">Saves a copy of the specified workbook with another filename.</param>
        [global::System.Runtime.InteropServices.LCIDConversion(1)]
        [global::System.Runtime.InteropServices.DispId(175)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveCopyAs([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Filename);

        /// <summary>
        /// Determines whether the workbook has changed since the last save.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(298)]
        bool Saved
        {
            // LCIDConversion(0) makes the runtime insert the caller's locale ID as native argument
            // 0. Workbooks.Add uses index 1, after Template, and Sheets.Add uses 4, after its four
            // optional arguments.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.LCIDConversion(0)]
            [global::System.Runtime.InteropServices.DispId(298)]
            get;
            // The setter shares dispatch ID 298 with the getter, and only the put direction
            // differs. Setting Saved to true marks the workbook unchanged, so Excel does not ask
            // to save it when it is closed.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(298)]
            [global::System.Runtime.InteropServices.LCIDConversion(0)]
            [param: global::System.Runtime.InteropServices.In]
            set;
        }

        /// <summary>
        /// A collection of all the Worksheet objects in the specified or active workbook.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(494)]
        Microsoft.Office.Interop.Excel.Sheets Worksheets
        {
            // Returns the Sheets collection declared below; both it and Workbooks implement
            // IEnumerable, so foreach walks them through the COM enumerator.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(494)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Specifies the workbooks that can be created with New.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWBATemplate")]
    public enum XlWBATemplate
    {
        /// <summary>
        /// Values must equal Excel's own constants, because they cross COM as plain integers;
        /// xlWBATWorksheet (-4167) passed as the Template of Workbooks.Add creates a workbook with
        /// one worksheet.
        /// </summary>
        xlWBATChart = -4109,
        xlWBATExcel4IntlMacroSheet = 4,
        xlWBATExcel4MacroSheet = 3,
        xlWBATWorksheet = -4167
    }

    /// <summary>
    /// Specifies the window state of the object window.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlWindowState")]
    public enum XlWindowState
    {
        /// <summary>
        /// As with XlWBATemplate, these numbers must match Excel's constants exactly, since Excel
        /// receives only the integer.
        /// </summary>
        xlMaximized = -4137,
        xlMinimized = -4140,
        xlNormal = -4143
    }

    /// <summary>
    /// A collection of all the Worksheet objects in the specified or active workbook.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
[global::System.Runtime.InteropServices.Guid("000208D7-0000-0000-C000-000000000046")]
[global::System.Runtime.InteropServices.TypeIdentifier]
public interface Sheets : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// Creates a new worksheet, chart, or macro sheet.
        /// </summary>
        [global::System.Runtime.InteropServices.LCIDConversion(4)]
        [global::System.Runtime.InteropServices.DispId(181)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Add([global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Before, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object After, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Count, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Type);

        /// <summary>
        /// The default indexer is exposed as dispatch ID 0, the COM value member, and named
        /// _Default. Index is a VARIANT, so it takes a 1-based position, such as 1 for the first
        /// sheet, or a sheet name as a string.
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("_Default")]
        [global::System.Runtime.InteropServices.DispId(0)]
        object this[[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] object Index]
        {
            // Returns the sheet as a bare IDispatch object, because a sheet may be a worksheet or
            // a chart; callers cast it or use dynamic to reach its members.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.DispId(0)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }
    }

    /// <summary>
    /// Excel application
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
[global::System.Runtime.InteropServices.Guid("000208D5-0000-0000-C000-000000000046")]
[global::System.Runtime.InteropServices.TypeIdentifier]
public interface Application
    {
    }

    /// <summary>
    /// Workbook
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
[global::System.Runtime.InteropServices.Guid("000208DA-0000-0000-C000-000000000046")]
[global::System.Runtime.InteropServices.TypeIdentifier]
public interface Workbook : _Workbook
    {
    }
}
