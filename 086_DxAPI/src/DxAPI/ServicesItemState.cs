/*
 * Tracks a combined state icon plus hardware and software service-level strings for one item, all
 * starting at None. CalulateIcon merges an expected icon into the current one, so repeated calls
 * combine several expected icons into one state.
 */
namespace DxAPI;

public class ServicesItemState
{
	private ItemStateIcon _ItemStateIcon;

	private string _HWSL;

	private string _SWSL;

	public ServicesItemState()
	{
		_ItemStateIcon = ItemStateIcon.None;
		_HWSL = "None";
		_SWSL = "None";
	}

	public void CalulateIcon(ItemStateIcon expectedType)
	{
		// Pure changes only None into HalfPure. HalfPure sets HalfPure from None or the enum's
		// zero value. Mix sets Mix from zero or Mix, otherwise HalfMix. HalfMix always sets
		// HalfMix. Other values change HalfPure or zero into HalfPure and HalfMix or Mix into
		// HalfMix, and leave anything else unchanged.
		switch (expectedType)
		{
		case ItemStateIcon.Pure:
			if (_ItemStateIcon == ItemStateIcon.None)
			{
				_ItemStateIcon = ItemStateIcon.HalfPure;
			}
			break;
		case ItemStateIcon.HalfPure:
			if (_ItemStateIcon == default(ItemStateIcon) || _ItemStateIcon == ItemStateIcon.None)
			{
				_ItemStateIcon = ItemStateIcon.HalfPure;
			}
			break;
		case ItemStateIcon.Mix:
			if (_ItemStateIcon != default(ItemStateIcon) && _ItemStateIcon != ItemStateIcon.Mix)
			{
				_ItemStateIcon = ItemStateIcon.HalfMix;
			}
			else
			{
				_ItemStateIcon = ItemStateIcon.Mix;
			}
			break;
		case ItemStateIcon.HalfMix:
			_ItemStateIcon = ItemStateIcon.HalfMix;
			break;
		default:
			if (_ItemStateIcon == ItemStateIcon.HalfPure || _ItemStateIcon == default(ItemStateIcon))
			{
				_ItemStateIcon = ItemStateIcon.HalfPure;
			}
			else if (_ItemStateIcon == ItemStateIcon.HalfMix || _ItemStateIcon == ItemStateIcon.Mix)
			{
				_ItemStateIcon = ItemStateIcon.HalfMix;
			}
			break;
		}
	}

	public ItemStateIcon StateIcon
	{
		get
		{
			return _ItemStateIcon;
		}
		set
		{
			_ItemStateIcon = value;
		}
	}

	public string HWSL
	{
		get
		{
			return _HWSL;
		}
		set
		{
			_HWSL = value;
		}
	}

	public string SWSL
	{
		get
		{
			return _SWSL;
		}
		set
		{
			_SWSL = value;
		}
	}
}
