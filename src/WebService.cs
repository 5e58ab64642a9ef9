using System;
using System.Collections.Generic;
using System.Data;
using DravanoDataAccess;

/// <summary>Serves the autocomplete page methods: the names that a query returns.</summary>
public class WebService
{
    public List<string> Getname(string sql)
    {
        List<string> names = new List<string>();
        DataSet ds = new DAccess2().select_method_wo_parameter(sql, "Text");
        if (ds.Tables.Count > 0)
            foreach (DataRow row in ds.Tables[0].Rows)
                names.Add(Convert.ToString(row[0]));
        return names;
    }
}
