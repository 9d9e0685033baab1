namespace NsCAPDAL
{
    // Data layer of employees; members are added by the areas whose pages call them.
    public partial class CAPEmpDAL
    {
    }
}
