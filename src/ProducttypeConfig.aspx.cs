/*
 * On its first, non-postback load, the page reads optional database and separator settings from
 * the query string and runs stp_FetchDynamicProductType. It copies the columns named in colSeq
 * from the first result table into dtNew, then writes them to the response as plain text through
 * ProcessDataTable. The query values DBIP, DBName, DBUID and DBPWD build the connection when DBIP
 * is given; otherwise the configured connection string is used. When a param query value is
 * present, nothing is fetched or written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;
using FT;
using FT.GenericBL;
using System.Resources;

public partial class FrontEnd_ProducttypeConfig : System.Web.UI.Page
{
    string DBIP = "";
    string DBName = "";
    string DBUID = "";
    string DBPWD = "";
    /// <summary>
    /// Default separators, replaced by the colsep and rowsep query values when those are supplied.
    /// </summary>
    string colsep = "|";
    string rowsep = "\r\n";
    string strRes = string.Empty;
    DataTable dtNew = new DataTable();
    /// <summary>
    /// Pipe-separated column names that set both dtNew's columns and their output order, so each
    /// name must also be a column of the procedure's first result table.
    /// </summary>
    string colSeq = "sDefaultProductType|sDescription";
    DataSet dsRes = new DataSet();



    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            ProducttypeConfig();
        }
    }


    /// <summary>
    /// Returns true on every path, so callers learn nothing from the result; the useful output is
    /// what gets written to Response.
    /// </summary>
    public Boolean ProducttypeConfig()
    {
        if (Request.QueryString["param"] == null)
        {
            try
            {
                #region Parameter Validation
                if (Request.QueryString["DBIP"] != null)
                {
                    DBIP = Request.QueryString["DBIP"].Trim();
                }
                if (Request.QueryString["DBName"] != null)
                {
                    DBName = Request.QueryString["DBName"].Trim();
                }
                if (Request.QueryString["DBUID"] != null)
                {
                    DBUID = Request.QueryString["DBUID"].Trim();
                }
                if (Request.QueryString["DBPWD"] != null)
                {
                    DBPWD = Request.QueryString["DBPWD"].Trim();
                }
                if (Request.QueryString["colsep"] != null)
                {
                    colsep = Request.QueryString["colsep"].Trim();
                }
                if (Request.QueryString["rowsep"] != null)
                {
                    rowsep = Request.QueryString["rowsep"].Trim();
                }
                #endregion

                string[] arr = colSeq.Trim().Split('|');
                if (arr.Length > 0)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        dtNew.Columns.Add(arr[i].Trim());
                    }
                }

                #region Database Connection
                string conStr = string.Empty;
                // A non-empty DBIP switches to a connection string built from the query values,
                // and any of DBName, DBUID or DBPWD not given stays empty in it.
                if (DBIP != "")
                {
                    DbConnectionStringBuilder conBuilder = new DbConnectionStringBuilder();
                    conBuilder["Server"] = DBIP;
                    conBuilder["DataBase"] = DBName;
                    conBuilder["Uid"] = DBUID;
                    conBuilder["Pwd"] = DBPWD;
                    conStr = conBuilder.ConnectionString;
                }
                else
                {
                    conStr = GenericConfigManager.ODIN_CONN_STRING;
                }

                Database database = DatabaseFactory.CreateDatabase(conStr, true);
                #endregion

                dsRes = database.ExecuteDataSet("stp_FetchDynamicProductType");

                // An empty result writes nothing to the response; if the dataset has no tables,
                // Tables[0] throws and the catch block logs it.
                if (dsRes != null && dsRes.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsRes.Tables[0].Rows.Count; i++)
                    {
                        // The row is added before it is filled, so dtNew.Rows[i] lines up with
                        // source row i.
                        DataRow drow = dtNew.NewRow();
                        dtNew.Rows.Add(drow);

                        for (int j = 0; j < arr.Length; j++)
                        {
                            dtNew.Rows[i][arr[j].Trim()] = dsRes.Tables[0].Rows[i][arr[j].Trim()];
                        }

                    }

                    strRes = ProcessDataTable(dtNew, colsep, rowsep);

                    Page.Response.ContentType = "text/plain";
                    Page.Response.Write(strRes);

                    return true;
                }
                else
                {
                    strRes = "No record found";
                }

            }
            catch (Exception ex)
            {
                // Failures are logged under the Page_Load label, and the method still returns
                // true.
                LogWriter.WriteLog("ProducttypeConfig.aspx", "Page_Load", ex.ToString(), "FE");
            }
        }
        return true;
    }

    /// <summary>
    /// Joins values with colsep inside a row and puts rowsep between rows: rows {A,x} and {B,y}
    /// with "|" and "\r\n" give "A|x\r\nB|y".
    /// </summary>
    public static string ProcessDataTable(DataTable dt, string colsep, string rowsep)
    {
        string strData = string.Empty;

        try
        {
            int columnCount = dt.Columns.Count;
            StringBuilder strRetVal = new StringBuilder();

            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                // The row separator goes before every row except the first, judged by whether
                // anything has been written yet.
                if (strRetVal.Length != 0)
                {
                    strRetVal.Append(rowsep);
                }

                for (int j = 0; j < columnCount; ++j)
                {
                    // The last column gets no trailing colsep; break ends the row there.
                    if (columnCount == 1 || j == (columnCount - 1))
                    {
                        strRetVal.Append(dt.Rows[i][j].ToString());
                        break;
                    }
                    else
                    {
                        strRetVal.Append(dt.Rows[i][j].ToString()).Append(colsep);
                    }
                }
            }
            strData = strRetVal.ToString();
        }
        catch (Exception) { }
        // Any exception leaves strData empty, because it is only set after the whole table has
        // been built.
        return strData;

    }

}
