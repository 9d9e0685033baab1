// Ajax methods shared by many pages (they register this type for their scripts); one partial file per area.
public partial class AjaxGeneral
{
}
