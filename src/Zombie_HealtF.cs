/// <summary>
/// The health of a zombie whose head can be shot off.
/// </summary>
public class Zombie_HealtF : Zombie_Healt
{
}
