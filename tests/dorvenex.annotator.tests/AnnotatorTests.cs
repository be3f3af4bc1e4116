/*
 * Exercises Annotator_BL against sample databases from Sample: specifications with their ranks and
 * criteria, the patent location index, the annotations with their selected locations, patent types
 * and filters, comments, table schemas and how a database path is opened. Most tests read a table,
 * add, change or delete rows in it and pass it back, then check the returned count and what a
 * fresh read gives. Tables from the layer carry primary keys, which Rows.Find needs: specification
 * number alone, or specification and rank number. Annotation tests build the location index first
 * and then pick locations with Sample.SelectLocations; without a selection, GetAnnotations gives
 * no rows.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using dorvenex.annotator.business.services;
using Xunit;

namespace dorvenex.annotator.tests
{
    public class AnnotatorTests
    {
        /// <summary>
        /// Reads PatentCrossTabId of each row in table order. Convert.ToInt32 accepts whatever
        /// integer type the filled column has, so the arrays compare with int literals.
        /// </summary>
        private static int[] Ids(DataTable dtb)
        {
            return dtb.Rows.Cast<DataRow>().Select(dr => Convert.ToInt32(dr["PatentCrossTabId"])).ToArray();
        }

        /// <summary>
        /// Opens a sample database holding specification 1 and the ranks that UpdateSpecification
        /// makes for it from the rank table passed in. The rank and criteria tests start from this.
        /// </summary>
        private static Annotator_BL WithSpecification()
        {
            Annotator_BL bl = Sample.Open();
            DataTable specs = bl.GetSpecifications();
            specs.Rows.Add(1, "Catalysts", "Low temperature catalysts");
            bl.UpdateSpecification(specs, bl.GetRanks());
            return bl;
        }

        [Fact]
        public void SaveSpecificationInsertsThenUpdatesAndSkipsIncompleteRows()
        {
            Annotator_BL bl = Sample.Open();
            DataTable specs = bl.GetSpecifications();
            specs.Rows.Add(1, "Catalysts", "Low temperature catalysts");
            // Row 2 has an empty title; the count of 1 and the single row read back expect it to
            // be left out.
            specs.Rows.Add(2, "", "No title");
            Assert.Equal(1, bl.SaveSpecification(specs));
            // Only the changed row is sent the second time, so the count is 1 again, and the title
            // is updated in place rather than added as a second row.
            specs.Rows[0]["Title"] = "Catalysis";
            Assert.Equal(1, bl.SaveSpecification(specs));

            DataTable saved = bl.GetSpecifications();
            Assert.Single(saved.Rows);
            Assert.Equal("Catalysis", saved.Rows.Find(1)["Title"]);
        }

        [Fact]
        public void UpdateSpecificationAddsStandardRanksAndDeleteTakesRanksAndCriteria()
        {
            Annotator_BL bl = Sample.Open();
            DataTable specs = bl.GetSpecifications();
            specs.Rows.Add(1, "Catalysts", "Low temperature catalysts");
            // Saving a new specification through UpdateSpecification also writes its standard
            // ranks: five rows keyed by (SpecNo, RankNo), with rank 4 being Direct relevance.
            Assert.Equal(1, bl.UpdateSpecification(specs, bl.GetRanks()));
            DataTable ranks = bl.GetRanks();
            Assert.Equal(5, ranks.Rows.Count);
            Assert.Equal("Direct relevance", ranks.Rows.Find(new object[] { 1, 4 })["RankDescription"]);

            // Adds a criterion under rank 2 of specification 1, so that the delete below has both
            // ranks and criteria to take with it.
            bl.AddCriteriaRowByValue(2, 1, 1, "Names a catalyst");
            specs.Rows[0].Delete();
            // A deleted row needs no rank table, so null is passed. The one row sent removes the
            // specification, all of its ranks and its criteria.
            Assert.Equal(1, bl.UpdateSpecification(specs, null));
            Assert.Empty(bl.GetSpecifications().Rows);
            Assert.Empty(bl.GetRanks().Rows);
            Assert.Empty(bl.GetAllCriteria().Rows);
        }

        [Fact]
        public void GetNextSpecificationNumberStartsAtOne()
        {
            Annotator_BL bl = Sample.Open();
            // The next number is one above the highest saved: 1 with none saved, and 4 with only
            // specification 3 saved. Counting rows plus one would give 2 instead.
            Assert.Equal(1, bl.GetNextSpecificationNumber(new ArrayList()));
            DataTable specs = bl.GetSpecifications();
            specs.Rows.Add(3, "Coatings", "Anti-corrosion coatings");
            bl.SaveSpecification(specs);
            Assert.Equal(4, bl.GetNextSpecificationNumber(new ArrayList()));
        }

        [Fact]
        public void RanksAreSavedOnlyWhenChangedAndUpdatedThroughTheAdapter()
        {
            Annotator_BL bl = WithSpecification();
            DataTable ranks = bl.GetRanks();
            // SaveRanks sends only the changed rank (1, 2), so it returns 1.
            ranks.Rows.Find(new object[] { 1, 2 })["RankDescription"] = "Some relevance";
            Assert.Equal(1, bl.SaveRanks(ranks));

            ranks = bl.GetRanks();
            Assert.Equal("Some relevance", ranks.Rows.Find(new object[] { 1, 2 })["RankDescription"]);
            // One change and one delete make UpdateRanks send two rows, leaving 5 - 1 = 4 ranks.
            ranks.Rows.Find(new object[] { 1, 3 })["RankDescription"] = "Strong relevance";
            ranks.Rows.Find(new object[] { 1, 4 }).Delete();
            Assert.Equal(2, bl.UpdateRanks(ranks));
            ranks = bl.GetRanks();
            Assert.Equal(4, ranks.Rows.Count);
            Assert.Equal("Strong relevance", ranks.Rows.Find(new object[] { 1, 3 })["RankDescription"]);
        }

        [Fact]
        public void RankColorsHaveDefaultsAndAreSaved()
        {
            Annotator_BL bl = Sample.Open();
            // A new database already gives five distinct default colours. SaveRankColors returns 5
            // for the five saved, and the array read back matches in order.
            Assert.Equal(5, bl.GetRankColors().Distinct().Count());
            int[] aintColors = { 1, 2, 3, 4, 5 };
            Assert.Equal(5, bl.SaveRankColors(aintColors));
            Assert.Equal(aintColors, bl.GetRankColors());
        }

        [Fact]
        public void CriteriaTablesAreSavedReadAndUpdated()
        {
            Annotator_BL bl = WithSpecification();
            DataTable criteria = bl.GetAllCriteria();
            // Criteria rows are (SpecNo, RankNo, CriteriaNo, CriteriaDescription), the column
            // order that the schema test checks.
            criteria.Rows.Add(1, 2, 1, "Names a catalyst");
            criteria.Rows.Add(1, 2, 2, "Names a temperature");
            Assert.Equal(2, bl.SaveCriteria(criteria));
            criteria.Rows[1]["CriteriaDescription"] = "Names a low temperature";
            // Only the edited row is sent again. GetCriteria(1, 2) lists both criteria of that
            // rank with the second at index 1, and rank 3 has none.
            Assert.Equal(1, bl.SaveCriteria(criteria));
            Assert.Equal("Names a low temperature", bl.GetCriteria(1, 2).Rows[1]["CriteriaDescription"]);
            Assert.Empty(bl.GetCriteria(1, 3).Rows);

            criteria = bl.GetAllCriteria();
            criteria.Rows[0]["CriteriaDescription"] = "Names any catalyst";
            criteria.Rows[1].Delete();
            criteria.Rows.Add(1, 3, 1, "Claims a process");
            // One change, one delete and one insert make three rows sent, and 2 - 1 + 1 leaves two
            // rows.
            Assert.Equal(3, bl.UpdateCriteria(criteria));
            criteria = bl.GetAllCriteria();
            Assert.Equal(2, criteria.Rows.Count);
            Assert.Equal("Names any catalyst", criteria.Rows[0]["CriteriaDescription"]);
        }

        [Fact]
        public void UnboundCriteriaAreAddedUpdatedCountedAndDeleted()
        {
            Annotator_BL bl = WithSpecification();
            // GetNextCriteriaNumber reads specification 1 and rank 2 from this parameter list.
            ArrayList parameters = new ArrayList { Sample.Parameter("@SpecNo", "Integer", 1), Sample.Parameter("@RankNo", "Integer", 2) };
            Assert.Equal(1, bl.GetNextCriteriaNumber(parameters));
            // AddCriteriaRowByValue takes the rank before the specification: the row it adds for
            // rank 2 of specification 1 raises the next number for these parameters from 1 to 2.
            Assert.Equal(1, bl.AddCriteriaRowByValue(2, 1, 1, "Names a catalyst"));
            Assert.Equal(2, bl.GetNextCriteriaNumber(parameters));

            // UpdateCriteriaUnbound takes specification, rank and criterion number. Criterion 2
            // does not exist yet, and the count of 2 expects this call to add it.
            bl.UpdateCriteriaUnbound(1, 2, 1, "Names any catalyst");
            bl.UpdateCriteriaUnbound(1, 2, 2, "Names a temperature");
            Assert.Equal(2, bl.GetCriteriaCountForSpecRank(1, 2));
            Assert.Equal("Names any catalyst", bl.GetCriteria(1, 2).Rows[0]["CriteriaDescription"]);

            // Deleting criterion 1 leaves one criterion under rank 2, while another rank of the
            // same specification counts 0.
            bl.DeleteCriteriaUnbound(1, 2, 1);
            Assert.Equal(1, bl.GetCriteriaCountForSpecRank(1, 2));
            Assert.Equal(0, bl.GetCriteriaCountForSpecRank(1, 3));
        }

        [Fact]
        public void CreatePatentLocationIndexGivesOneRowPerLocation()
        {
            Annotator_BL bl = Sample.Open();
            // Building twice gives 12 both times, so the second build does not stack rows on top
            // of the first.
            Assert.Equal(12, bl.CreatePatentLocationIndex());
            Assert.Equal(12, bl.CreatePatentLocationIndex());
        }

        [Fact]
        public void AnnotationsHoldThePatentsOfTheSelectedAssigneesTypesAndLocations()
        {
            Annotator_BL bl = Sample.Open();
            bl.CreatePatentLocationIndex();
            Assert.Empty(bl.GetAnnotations().Rows);

            // C01 is only Delta Coatings', an assignee that is not selected
            Sample.SelectLocations("A01", "A02", "B07", "C01", "D09");
            // The filter and sort arguments may be left out or empty. The sort takes a bracketed
            // column name with DESC, which reverses the order to 6, 3, 1.
            Assert.Equal(new[] { 1, 3, 6 }, Ids(bl.GetAnnotations()));
            Assert.Equal(new[] { 1, 3, 6 }, Ids(bl.GetAnnotations("", "")));
            Assert.Equal(new[] { 6, 3, 1 }, Ids(bl.GetAnnotations("", "[Document ID] DESC")));
        }

        [Fact]
        public void SaveAnnotationsInsertsThenWritesOnlyChangedRanks()
        {
            Annotator_BL bl = Sample.Open();
            bl.CreatePatentLocationIndex();
            Sample.SelectLocations("A01");
            DataRow dr = bl.GetAnnotations().Rows[0];
            // Ranks is a comma-separated list; ClientTests shows one value per specification
            // column. Saving a row that has not changed writes nothing and returns 0.
            dr["Ranks"] = "2,3";
            Assert.Equal(1, bl.SaveAnnotations(dr));
            Assert.Equal(0, bl.SaveAnnotations(dr));
            dr["Ranks"] = "4,3";
            Assert.Equal(1, bl.SaveAnnotations(dr));
            Assert.Equal("4,3", bl.GetAnnotations().Rows[0]["Ranks"]);
        }

        [Fact]
        public void SelectedPatentTypesDecideWhichPatentsShow()
        {
            Annotator_BL bl = Sample.Open();
            bl.CreatePatentLocationIndex();
            Sample.SelectLocations("A01", "A04", "B01");
            // The patent types are those of the patents at the selected locations, here A1, B1 and
            // B2. They are sorted so that the comparison does not depend on row order.
            Assert.Equal(new[] { "A1", "B1", "B2" }, bl.GetPatentTypes().Rows.Cast<DataRow>().Select(dr => (string)dr["PatentType"]).OrderBy(s => s));

            // Clearing returns the three rows removed. Afterwards only the two types inserted are
            // stored, and the annotations narrow to patents 1 and 4.
            Assert.Equal(3, bl.ClearSelectedPatentTypes());
            DataTable types = bl.GetPatentTypes();
            types.Rows.Add("B1");
            types.Rows.Add("A1");
            Assert.Equal(2, bl.InsertSelectedPatentTypes(types));
            Assert.Equal(2, bl.GetPatentTypes().Rows.Count);
            Assert.Equal(new[] { 1, 4 }, Ids(bl.GetAnnotations()));
        }

        [Fact]
        public void SavedFiltersMakeTheAnnotationsFilter()
        {
            Annotator_BL bl = Sample.Open();
            bl.CreatePatentLocationIndex();
            Sample.SelectLocations("A01", "B07", "D09");
            // Each save returns 1. A second value for Assignee replaces Acme, so two filters
            // remain: Assignee and Title.
            Assert.Equal(1, bl.SaveFilter("Assignee", "Acme"));
            Assert.Equal(1, bl.SaveFilter("Assignee", "Bor"));
            Assert.Equal(1, bl.SaveFilter("Title", "Polymer's"));
            Assert.Equal(2, bl.GetAnnotatorFilters().Rows.Count);
            // getCurrentAnnotatorFilterString combines the saved filters into one GetAnnotations
            // filter. With the Title value applied as well, no patent is expected.
            Assert.Empty(bl.GetAnnotations(bl.getCurrentAnnotatorFilterString(), "").Rows);

            Assert.Equal(1, bl.DeleteFilter("Title"));
            Assert.Equal("Bor", bl.GetAnnotatorFilters().Rows.Find("Assignee")["FilterValue"]);
            // Once the title filter is deleted, assignee Bor alone leaves patent 3.
            Assert.Equal(new[] { 3 }, Ids(bl.GetAnnotations(bl.getCurrentAnnotatorFilterString(), "")));
        }

        [Fact]
        public void CommentsAreSavedWhenChangedAndRemoved()
        {
            Annotator_BL bl = Sample.Open();
            DataTable comments = bl.GetComments();
            comments.Rows.Add(1, 5, "Claims the catalyst");
            // The row with an empty comment is not stored, so one of the two rows is saved. A
            // repeat save with no change gives 0.
            comments.Rows.Add(2, 5, "");
            Assert.Equal(1, bl.SaveComments(comments));
            Assert.Equal(0, bl.SaveComments(comments));
            comments.Rows[0]["Comment"] = "Claims a catalyst";
            Assert.Equal(1, bl.SaveComments(comments));
            Assert.Equal("Claims a catalyst", bl.GetComments().Rows[0]["Comment"]);

            // RemoveComments returns 1 for the one stored comment, and a fresh read finds none
            // left.
            Assert.Equal(1, bl.RemoveComments(comments));
            Assert.Empty(bl.GetComments().Rows);
        }

        [Fact]
        public void GetTableSchemaGivesTheColumnsOfTheTable()
        {
            // The schema is an empty table carrying the columns of Criteria in table order.
            DataTable schema = Sample.Open().GetTableSchema("Criteria");
            Assert.Equal(new[] { "SpecNo", "RankNo", "CriteriaNo", "CriteriaDescription" }, schema.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Empty(schema.Rows);
        }

        [Fact]
        public void AnExistingDatabaseKeepsItsDataAndAMissingOneIsNotMade()
        {
            string strPath = Sample.NewDatabase();
            Annotator_BL bl = new Annotator_BL(strPath);
            // A second Annotator_BL on the same path reads the filter that the first one saved.
            bl.SaveFilter("Assignee", "Acme");
            bl = new Annotator_BL(strPath);
            Assert.Single(bl.GetAnnotatorFilters().Rows);

            string strMissing = strPath + ".missing";
            // The OleDb stub's connection sets FailIfMissing, so SQLite does not create the
            // missing file. GetSpecifications is then expected to give an empty table rather than
            // throw.
            bl = new Annotator_BL(strMissing);
            Assert.Empty(bl.GetSpecifications().Rows);
            Assert.False(File.Exists(strMissing));
        }
    }
}
