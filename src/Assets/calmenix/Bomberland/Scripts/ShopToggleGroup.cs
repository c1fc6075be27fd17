/// <summary>
/// Category tab group for the shop: it gathers its ShopCategoryButton children as toggables
/// numbered by hierarchy order, listens to them only while enabled, and selects tab 1 on each
/// enable.
/// </summary>
public class ShopToggleGroup : ToggleGroup
{
    private ShopCategoryButton[] _categoryButtons;

    private void Awake()
    {
        InitializeGroup();
    }

    private void OnEnable()
    {
        StartListener();
        SetPage(1);
    }

    private void OnDisable()
    {
        FinalizeGroup();
    }

    public override void SetPage(int i)
    {
        base.SetPage(i);
    }

    public override void InitializeGroup()
    {
        _categoryButtons = GetComponentsInChildren<ShopCategoryButton>();
        if (_categoryButtons != null)
            StoreToggables(_categoryButtons);

        base.InitializeGroup();
    }
}
