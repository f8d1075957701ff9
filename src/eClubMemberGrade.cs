/// <summary>
/// Grades start at one, so GRADE6 is six and MAX is seven.
/// </summary>
public enum eClubMemberGrade
{
	GRADE1 = 1,
	GRADE2,
	GRADE3,
	GRADE4,
	GRADE5,
	GRADE6,
	MAX
}
