/*
 * Splits each cross-tab row's comma-separated location list into one index row per location and
 * saves all of them in a single batch through the locations data-access class.
 */
using System;
using System.Data;
using dorvenex.annotator.dataAccess;
using dorvenex.annotator.common;

namespace dorvenex.annotator.business.rules
{
    public class Annotator_BR
    {
        /// <summary>
        /// Returns whatever SavePatentLocationIdx reports, or 0 when any step throws, since the
        /// exception is logged and swallowed.
        /// </summary>
        public int CreatePatentLocationIndex()
        {
            int iRet = 0;
            try
            {
                Locations_DA locationsDA = new Locations_DA();
                DataTable dtbPatentLocations = locationsDA.GetPatentCrossTabLocations();
                DataTable dtbPatentLocationIdx = locationsDA.GetTableSchema("PatentLocationIdx");

                int PatentCrossTabId = 0;
                string[] sLocations;

                //For each row in patent cross tab
                foreach (DataRow dr in dtbPatentLocations.Rows)
                {
                    // A non-numeric id throws here, so nothing is saved for any row.
                    PatentCrossTabId = int.Parse ( dr["PatentCrossTabId"].ToString());

                    //Break up locations string
                    sLocations = dr["Location"].ToString().Split(',');

                    for (int i = 0; i < sLocations.Length; i++)
                    {
                        DataRow drLocation = dtbPatentLocationIdx.NewRow();
                        drLocation["PatentCrossTabId"] = PatentCrossTabId;    
                        drLocation["Location"] = sLocations[i];
                        dtbPatentLocationIdx.Rows.Add (drLocation);
                    }
                }
                // The save happens only after every row has been split.
                iRet = locationsDA.SavePatentLocationIdx(dtbPatentLocationIdx);
            }
            catch (Exception ex)
            {
                Exceptions.LogException(ex);
            }
            return iRet;
        }
    }
}
