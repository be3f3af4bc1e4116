/*
 * Passes requests to read assignees and to save or update them through to one Assignees_DA
 * instance and returns its results unchanged. That instance is created in the constructor and
 * shared by every method.
 */
using System.Data;
using dorvenex.annotator.dataAccess;

namespace dorvenex.annotator.business.services
{
    public class Assignees_BL
    {
        /// <summary>
        /// Created once in the only constructor and used by every method below.
        /// </summary>
        private Assignees_DA assigneesDA;

        public Assignees_BL()
        {
            assigneesDA = new Assignees_DA();
        }
        public DataTable GetAssignees()
        {
            DataTable dtbAssignees = assigneesDA.GetAssignees();
            return dtbAssignees;
        }
        public DataTable GetAllAssignees()
        {
            return assigneesDA.GetAllAssignees();
        }
        public DataTable GetSelectedAssignees()
        {
            return assigneesDA.GetSelectedAssignees();
        }
        public int SaveSelectedAssignees(DataTable dtbAssignees)
        {
            int intRowAffected = assigneesDA.SaveSelectedAssignees(dtbAssignees);
            return intRowAffected;
        }
        public int UpdateAssignees(DataTable assignees)
        {
            return assigneesDA.UpdateAssignees(assignees);
        }
    }
}
