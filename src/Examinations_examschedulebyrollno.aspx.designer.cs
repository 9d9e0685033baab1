/// <summary>
/// Examinations_examschedulebyrollno class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Examinations_examschedulebyrollno {
}
