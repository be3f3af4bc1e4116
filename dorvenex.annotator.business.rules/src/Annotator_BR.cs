using System;
using System.Data;
using dorvenex.annotator.dataAccess;
using dorvenex.annotator.common;

namespace dorvenex.annotator.business.rules
{
    public class Annotator_BR
    {
        public int CreatePatentLocationIndex()
        {
            int iRet = 0;
            try
            {
                Locations_DA r = new Locations_DA();
                DataTable dt = r.GetPatentCrossTabLocations();
                DataTable dt2 = r.GetTableSchema("PatentLocationIdx");

                int PatentCrossTabId = 0;
                string[] sLocations;

                //For each row in patent cross tab
                foreach (DataRow dr in dt.Rows)
                {
                    // A PatentCrossTabId that does not parse as an int throws, which skips the
                    // save and returns zero.
                    PatentCrossTabId = int.Parse ( dr["PatentCrossTabId"].ToString());

                    //Break up locations string
                    sLocations = dr["Location"].ToString().Split(',');

                    for (int i = 0; i < sLocations.Length; i++)
                    {
                        // Each piece of the split becomes its own row, with no trimming, so spaces
                        // after commas stay in the stored location. An empty location gives one
                        // row with an empty string.
                        DataRow dr2 = dt2.NewRow();
                        dr2["PatentCrossTabId"] = PatentCrossTabId;    
                        dr2["Location"] = sLocations[i];
                        dt2.Rows.Add (dr2);
                    }
                }
                // Rows are only saved once every record is split, in a single batch.
                iRet = r.SavePatentLocationIdx(dt2);
            }
            catch (Exception ex)
            {
                Exceptions.LogException(ex);
            }
            return iRet;
        }
    }
}
