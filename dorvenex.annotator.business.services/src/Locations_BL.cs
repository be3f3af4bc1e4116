/*
 * Passes requests for selected locations, search terms, and row and column headings through to one
 * Locations_DA instance. Each method hands over its list or returns the data layer's table or
 * count without changing it. Clearing methods take no arguments. The insert, delete and save
 * methods take an untyped ArrayList, so nothing here checks what kind of item the list holds.
 */
using System.Data;
using System.Collections;
using dorvenex.annotator.dataAccess;

namespace dorvenex.annotator.business.services
{
    public class Locations_BL
    {
        /// <summary>
        /// Set once in the constructor and shared by all methods, so every call on one instance
        /// uses the same Locations_DA.
        /// </summary>
        private Locations_DA locationsDA;

        public Locations_BL()
        {
            locationsDA = new Locations_DA();
        }
        public DataTable GetSelectedLocations()
        {
            DataTable dtbSelectedLocations = locationsDA.GetSelectedLocations();
            return dtbSelectedLocations;
        }
        public DataTable GetSearchTerms()
        {
            DataTable dtbSearchTerms = locationsDA.GetSearchTerms();
            return dtbSearchTerms;
        }
        /// <summary>
        /// Takes no criteria, so whatever it clears is chosen by the data layer alone; the two
        /// heading-clear methods below work the same way.
        /// </summary>
        public int ClearSelectedLocations()
        {
            int intRowAffected = locationsDA.ClearSelectedLocations();
            return intRowAffected;
        }
        public int ClearRowHeadings()
        {
            int intRowAffected = locationsDA.ClearRowHeadings();
            return intRowAffected;
        }
        public int ClearColumnHeadings()
        {
            int intRowAffected = locationsDA.ClearColumnHeadings();
            return intRowAffected;
        }
        /// <summary>
        /// The ArrayList is forwarded as given, and its element type is not checked here.
        /// </summary>
        public int InsertSelectedLocations(ArrayList arlSelectedLocations)
        {
            int intRowAffected = locationsDA.InsertSelectedLocations(arlSelectedLocations);
            return intRowAffected;
        }
        /// <summary>
        /// Gets the same kind of list as the insert above and passes it on without checks; the
        /// returned count comes straight from the data layer.
        /// </summary>
        public int DeleteSpecifiedSelectedLocations(ArrayList arlSelectedLocations)
        {
            int intRowAffected = locationsDA.DeleteSpecifiedSelectedLocations(arlSelectedLocations);
            return intRowAffected;
        }
        /// <summary>
        /// Row and column headings are saved through separate calls, each returning its own count.
        /// </summary>
        public int SaveRowHeadings(ArrayList arlRowHeadings)
        {
            int intRowAffected = locationsDA.SaveRowHeadings(arlRowHeadings);
            return intRowAffected;
        }
        public int SaveColumnHeadings(ArrayList arlColumnHeadings)
        {
            int intRowAffected = locationsDA.SaveColumnHeadings(arlColumnHeadings);
            return intRowAffected;
        }
    }
}
