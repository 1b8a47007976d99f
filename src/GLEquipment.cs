/// <summary>
/// Describes one equipment item by id, category, cost, minimum level, the skill it improves and the
/// amount. The image name is built from the id, and the "Gloves" category adds a suffix to it.
/// </summary>
public class GLEquipment
{
	public int id;
	public string category;
	public float cost;
	public int partsCoveredCount;
	public int[] partsCovered;
	public string[] images;
	public string image;
	public float minimumLevel;
	public int skillImproved;
	public float skillImprovedAmount;

	public GLEquipment(
		int id,
		string category,
		float cost,
		float minimumLevel,
		int skillImproved,
		float skillImprovedAmount
		)
	{
		this.id = id;
		this.category = category;
		this.cost = cost;

		image = id + string.Empty;
		// Id 12 in "Gloves" gives "12_r"; any other category gives "12".
		if (category.Equals("Gloves"))
		{
			image = id + "_r";
		}
		this.minimumLevel = minimumLevel;
		this.skillImproved = skillImproved;
		this.skillImprovedAmount = skillImprovedAmount;		
	}

	public GLEquipment()
	{
	}

}
