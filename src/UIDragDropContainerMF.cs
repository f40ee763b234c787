/// <summary>
/// A drop target of the skill screens: a skill slot (isSkillSlot) or the skill list, empty or
/// holding a skill.
/// </summary>
public class UIDragDropContainerMF : UIDragDropContainer
{
    public bool isSkillSlot;

    public bool isEmpty = true;
}
