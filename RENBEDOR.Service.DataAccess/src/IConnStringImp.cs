/*
 * Resolves the connection string for a connection name and extracts the database name from it. An
 * explicit connection string always wins; otherwise the provider's DB helper for the name supplies
 * one. The user-id and password readers always return empty strings.
 */
using System;
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.DataAccess
{
    internal class IConnStringImp : IConnString
    {
        public static IConnStringImp GetInstance()
        {
            return UtilForSingletonT<IConnStringImp>.Instance;
        }

        public string GetConnString(string connName, string connString)
        {
            if (string.IsNullOrEmpty(connString))
            {
                // Only reached when the given string is null or empty. The helper is chosen by
                // connName's provider.
                var connString2= DbFactory.GetDBHelper(connName).GetConnStr(connName, connString);
                return connString2;
            }
            else
            {
                return connString;
            }
        }

        public string GetDatabaseName(string connName, string connString)
        {
            connString = this.GetConnString(connName, connString);
            var v = "";
            // Any string containing ".db" or ".DB" is handled as a file path, wherever that text
            // occurs in it.
            if (connString.Contains(".db") || connString.Contains(".DB"))
            {
                // Takes the last slash of either kind; with none, index is -1 and Remove(0, 0)
                // keeps the whole string. Example: "Data Source=C:\data\app.db;Version=3" becomes
                // "app.db;Version=3", then "app.db", then "app".
                int index = Math.Max(connString.LastIndexOf("\\"), connString.LastIndexOf("/"));
                v = connString.Remove(0, index + 1);
                int end = v.IndexOf(";");
                if (end >= 0)
                {
                    v = v.Substring(0, end);
                }
                v = v.Replace(".db", "");
                v = v.Replace(".DB", "");
                return v;
            }
            var list = UtilForList.ToList(connString, ";");
            if (list == null || list.Count == 0)
            {
                return "";
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Each part is lowercased before matching and the first part containing "database"
                // wins, so the result is lower case: "Server=s;Database=Shop" gives "shop".
                v = list[i].ToLower().Trim();
                if (v.Contains("database"))
                {
                    v = v.Replace("database=", "");
                    return v;
                }
            }
            return "";
        }

        public string GetPassword(string connName, string connString)
        {
            var password = "";
            return password;
        }

        public string GetUserId(string connName, string connString)
        {
            var userId = "";
            return userId;
        }

    }
}
