/*
 * Tests the location, search-term, heading and assignee services against the sample database. Each
 * test calls Sample.Open first, which builds a new temporary database, so no test sees another's
 * rows. Most asserts check the row counts the services return, which pins down how many rows each
 * call reports as affected.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using dorvenex.annotator.business.services;
using Xunit;

namespace dorvenex.annotator.tests
{
    public class LocationsAndAssigneesTests
    {
        [Fact]
        public void SelectedLocationsAreInsertedOnceDeletedAndCleared()
        {
            Sample.Open();
            Locations_BL bl = new Locations_BL();
            Assert.Equal(1, bl.InsertSelectedLocations(new ArrayList { "A01" }));
            // A01 is already selected, so only B02 is added and the count is 1.
            Assert.Equal(1, bl.InsertSelectedLocations(new ArrayList { "A01", "B02" }));
            // The codes are sorted before comparing because the service's row order is not
            // asserted here.
            Assert.Equal(new[] { "A01", "B02" }, bl.GetSelectedLocations().Rows.Cast<DataRow>().Select(dr => (string)dr["Location"]).OrderBy(s => s));

            Assert.Equal(1, bl.DeleteSpecifiedSelectedLocations(new ArrayList { "A01" }));
            Assert.Equal(1, bl.ClearSelectedLocations());
            Assert.Empty(bl.GetSelectedLocations().Rows);
        }

        [Fact]
        public void SearchTermsComeInCodeOrderAndHeadingsAreSavedThenCleared()
        {
            Sample.Open();
            Locations_BL bl = new Locations_BL();
            string[] astrCodes = bl.GetSearchTerms().Rows.Cast<DataRow>().Select(dr => (string)dr["Search Term Code"]).ToArray();
            Assert.Equal(19, astrCodes.Length);
            // The service must already return the 19 codes in ordinal order.
            Assert.Equal(astrCodes.OrderBy(s => s, StringComparer.Ordinal), astrCodes);

            Assert.Equal(2, bl.SaveRowHeadings(new ArrayList { new[] { "A", "Catalyst" }, new[] { "B", "Polymer" } }));
            Assert.Equal(1, bl.SaveColumnHeadings(new ArrayList { new[] { "01", "Temperature" } }));
            Assert.Equal(2, bl.ClearRowHeadings());
            Assert.Equal(1, bl.ClearColumnHeadings());
            // The first clear removed both row headings, so clearing an empty table returns 0.
            Assert.Equal(0, bl.ClearRowHeadings());
        }

        [Fact]
        public void AssigneesAreReadAndTheSelectedOnesDecideTheAnnotations()
        {
            Annotator_BL annotatorBL = Sample.Open();
            // Annotations come from this index together with the C01 selection.
            annotatorBL.CreatePatentLocationIndex();
            Sample.SelectLocations("C01");
            Assignees_BL bl = new Assignees_BL();
            DataTable assignees = bl.GetAssignees();
            Assert.Equal(new[] { "Acme Chemicals", "Borealis Polymers", "Cobalt Industries", "Delta Coatings" }, assignees.Rows.Cast<DataRow>().Select(dr => (string)dr["Assignee"]));
            Assert.Equal(4, bl.GetAllAssignees().Rows.Count);
            Assert.Equal(3, bl.GetSelectedAssignees().Rows.Count);
            // With the sample's initial three assignees selected, C01 yields no annotations.
            Assert.Empty(annotatorBL.GetAnnotations().Rows);

            // Find looks rows up by primary key, which here is the assignee id.
            assignees.Rows.Find(4)["SelectedInAnnotator"] = true;
            assignees.Rows.Find(1)["SelectedInAnnotator"] = false;
            // Saving counts every row passed, not only the two that changed.
            Assert.Equal(4, bl.SaveSelectedAssignees(assignees));
            Assert.Equal(new[] { "Borealis Polymers", "Cobalt Industries", "Delta Coatings" }, bl.GetSelectedAssignees().Rows.Cast<DataRow>().Select(dr => (string)dr["Assignee"]));
            // Swapping assignee 1 for 4 makes cross-tab 7 the first annotation.
            Assert.Equal(7, Convert.ToInt32(annotatorBL.GetAnnotations().Rows[0]["PatentCrossTabId"]));
        }

        [Fact]
        public void UpdateAssigneesSendsAddedChangedAndDeletedRows()
        {
            Sample.Open();
            Assignees_BL bl = new Assignees_BL();
            DataTable assignees = bl.GetAssignees();
            assignees.Rows.Add(5, "Eagle Resins", true);
            assignees.Rows.Find(2)["Assignee"] = "Borealis Polymers AG";
            assignees.Rows.Find(3).Delete();
            // One added, one changed and one deleted row give 3.
            Assert.Equal(3, bl.UpdateAssignees(assignees));
            Assert.Equal(new[] { "Acme Chemicals", "Borealis Polymers AG", "Delta Coatings", "Eagle Resins" }, bl.GetAssignees().Rows.Cast<DataRow>().Select(dr => (string)dr["Assignee"]));
        }
    }
}
