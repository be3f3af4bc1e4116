/*
 * Passes requests for specifications, ranks, rank colours, criteria, annotations, patent types,
 * filters, comments and table schemas from callers to one Annotator_DA instance, and hands back
 * its results unchanged. Each method forwards its arguments as given and adds no checks or
 * conversion of its own. The data-access object is built once in a constructor and shared by every
 * call on the instance. Building the patent location index is the one exception: it goes to a new
 * Annotator_BR instead of the data-access object.
 */
using System;
using System.Data;
using System.Collections;
using dorvenex.annotator.dataAccess;
using dorvenex.annotator.business.rules;

namespace dorvenex.annotator.business.services
{
    public class Annotator_BL
    {
        /// <summary>
        /// Set only in the constructors and never reassigned, so all calls on one Annotator_BL
        /// reach the same Annotator_DA.
        /// </summary>
        private Annotator_DA annotatorDA;

        public Annotator_BL()
        {
            annotatorDA = new Annotator_DA();
        }
        /// <summary>
        /// The path is handed to Annotator_DA as it is; no null or empty check happens here.
        /// </summary>
        public Annotator_BL(string strDatabasePath)
        {
            annotatorDA = new Annotator_DA(strDatabasePath);
        }
        public DataTable GetSpecifications()
        {
            DataTable dtbSpecifications = annotatorDA.GetSpecifications();
            return dtbSpecifications;
        }
        /// <summary>
        /// The method name is singular but it calls the plural SaveSpecifications, and it returns
        /// that call's count as given.
        /// </summary>
        public int SaveSpecification(DataTable dtbSpecifications)
        {
            int intRowAffected = annotatorDA.SaveSpecifications(dtbSpecifications);
            return intRowAffected;
        }
        /// <summary>
        /// Specification and rank tables go to the data layer together in a single call, not as two
        /// separate saves.
        /// </summary>
        public int UpdateSpecification(DataTable specifications, DataTable ranks)
        {
            int i = annotatorDA.UpdateSpecification(specifications, ranks);
            return i;
        }
        /// <summary>
        /// The list's contents are not read or checked here; they go to the data layer as given.
        /// </summary>
        public int GetNextSpecificationNumber(ArrayList parameters)
        {
            return annotatorDA.GetNextSpecificationNumber(parameters);
        }
        public DataTable GetRanks()
        {
            DataTable dtbRanks = annotatorDA.GetRanks();
            return dtbRanks;
        }
        public int SaveRanks(DataTable dtbRanks)
        {
            int intRowAffected = annotatorDA.SaveRanks(dtbRanks);
            return intRowAffected;
        }
        public int UpdateRanks(DataTable ranks)
        {
            return annotatorDA.UpdateRanks(ranks);
        }
        public int[] GetRankColors()
        {
            int[] aintRankColors = annotatorDA.GetRankColors();
            return aintRankColors;
        }
        public int SaveRankColors(int[] aintRankColors)
        {
            int intRowAffected = annotatorDA.SaveRankColors(aintRankColors);
            return intRowAffected;
        }
        public DataTable GetAllCriteria()
        {
            DataTable dtbSelectedCriteria = annotatorDA.GetAllCriteria();
            return dtbSelectedCriteria;
        }
        /// <summary>
        /// Takes short numbers with spec first and rank second, while most neighbouring criteria
        /// methods take int.
        /// </summary>
        public DataTable GetCriteria(short intSpecNo, short intRankNo)
        {
            DataTable dtbSelectedCriteria = annotatorDA.GetCriteria(intSpecNo, intRankNo);
            return dtbSelectedCriteria;
        }
        public int SaveCriteria(DataTable dtbCriteria)
        {
            int intRowAffected = annotatorDA.SaveCriteria(dtbCriteria);
            return intRowAffected;
        }
        public int UpdateCriteria(DataTable criteria)
        {
            int i = annotatorDA.UpdateCriteria(criteria);
            return i;
        }
        public int GetNextCriteriaNumber(ArrayList parameters)
        {
            return annotatorDA.GetNextCriteriaNumber(parameters);
        }
        /// <summary>
        /// Unlike the other criteria methods, rank number comes before spec number here, and both
        /// are forwarded in that same order.
        /// </summary>
        public int AddCriteriaRowByValue(int rankNo, int specNo, int criteriaNo, String criteriaDescription)
        {
            return annotatorDA.AddCriteriaRowByValue( rankNo,  specNo,  criteriaNo,  criteriaDescription);
        }
        /// <summary>
        /// Returns nothing, so the caller gets no affected-row count for this change, nor for the
        /// delete below.
        /// </summary>
        public void UpdateCriteriaUnbound(int specNo, int rankNo, int criteriaNo, String criteriaDescription)
        {
            annotatorDA.UpdateCriteriaUnbound(specNo, rankNo, criteriaNo, criteriaDescription);
        }
        public void DeleteCriteriaUnbound(int specNo, int rankNo, int criteriaNo)
        {
            annotatorDA.DeleteCriteriaUnbound(specNo, rankNo, criteriaNo);
        }
        public int GetCriteriaCountForSpecRank(int specNo, int rankNo)
        {
            return annotatorDA.GetCriteriaCountForSpecRank(specNo, rankNo);
        }

        public DataTable GetAnnotations()
        {
            DataTable dtbAnnotations = annotatorDA.GetAnnotations();
            return dtbAnnotations;
        }
        /// <summary>
        /// Filter and sort strings are forwarded untouched; an empty or malformed value is not
        /// caught here.
        /// </summary>
        public DataTable GetAnnotations(string filter, string sort)
        {
            DataTable dtbAnnotations = annotatorDA.GetAnnotations(filter, sort);
            return dtbAnnotations;
        }
        /// <summary>
        /// Saves from a single DataRow rather than a whole table, and returns the data layer's
        /// count.
        /// </summary>
        public int SaveAnnotations(DataRow dr)
        {
            int intRowAffected = annotatorDA.SaveAnnotations(dr);
            return intRowAffected;
        }

        public int ClearSelectedPatentTypes()
        {
            int intRowAffected = annotatorDA.ClearSelectedPatentTypes();
            return intRowAffected;
        }
        public int InsertSelectedPatentTypes(DataTable dtbSelectedPatentTypes)
        {
            int intRowAffected = annotatorDA.InsertSelectedPatentTypes(dtbSelectedPatentTypes);
            return intRowAffected;
        }
        public DataTable GetPatentTypes()
        {
            return annotatorDA.GetPatentTypes();
        }
        public int SaveFilter(String filterName, String filterValue)
        {
            return annotatorDA.SaveFilter(filterName, filterValue);
        }
        public int DeleteFilter(String filterName)
        {
            return annotatorDA.DeleteFilter(filterName);
        }
        public DataTable GetAnnotatorFilters()
        {
            return annotatorDA.GetAnnotatorFilters();
        }
        /// <summary>
        /// Keeps its lower-case name as declared; callers must use this exact spelling.
        /// </summary>
        public String getCurrentAnnotatorFilterString()
        {
            return annotatorDA.getCurrentAnnotatorFilterString();
        }
        public int SaveComments(DataTable dtbComments)
        {
            int intRowAffected = annotatorDA.SaveComments(dtbComments);
            return intRowAffected;
        }
        public int RemoveComments(DataTable dtbComments)
        {
            int intRowAffected = annotatorDA.RemoveComments(dtbComments);
            return intRowAffected;
        }
        public DataTable GetComments()
        {
            DataTable dtbComments = annotatorDA.GetComments();
            return dtbComments;
        }
        /// <summary>
        /// The table name goes to the data layer unchanged, so an unknown name is not caught at
        /// this level.
        /// </summary>
        public DataTable GetTableSchema(String strTableName)
        {
            DataTable schema = annotatorDA.GetTableSchema(strTableName);
            return schema;
        }
        /// <summary>
        /// This method does not use annotatorDA. It creates a fresh Annotator_BR on every call with
        /// no arguments, so a database path given to this class's constructor is not passed on to
        /// it.
        /// </summary>
        public int CreatePatentLocationIndex()
        {
            Annotator_BR annotatorBR = new Annotator_BR();
            int result = annotatorBR.CreatePatentLocationIndex();
            return result;
        }
    }
}
