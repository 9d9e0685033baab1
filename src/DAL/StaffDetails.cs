namespace CAPBAL
{
    // The signed-in staff member whose allowed branches are asked for.
    public class StaffDetails
    {
        public string UserName { get; set; }
    }
}
