/// <summary>
/// Popup identifiers numbered one to nine, so zero is not a member.
/// </summary>
public enum PopupIndex
{
	resetDefaultPose = 1,
	deleteSelectedModel = 2,
	changeSelectedModel = 3,
	loadProject = 4,
	newProject = 5,
	exitAppilication = 6,
	saveProject = 7,
	deleteSavedProject = 8,
	deleteSelectedProp = 9
}
