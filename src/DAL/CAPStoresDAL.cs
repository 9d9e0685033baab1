namespace NsCAPDAL
{
    // Data layer of the stores; members are added by the areas whose pages call them.
    public partial class CAPStoresDAL
    {
    }
}
