/// <summary>
/// One of the birds of LevelConfig.birds. available is 0 when unlocked and 2 when locked; a
/// limitTotalPoints of -1 means the bird can only be bought, under a product named after the bird.
/// </summary>
public class Bird
{
    public string name;
    public string nameToShow;
    public string description;
    public int available;
    public int limitTotalPoints;
    public bool availabilityChanged;

    /// <summary>
    /// False while a slot holds the bird.
    /// </summary>
    bool availableToSelect = true;

    public Bird(string name, string nameToShow, string description, int available, int limitTotalPoints)
    {
        this.name = name;
        this.nameToShow = nameToShow;
        this.description = description;
        this.available = available;
        this.limitTotalPoints = limitTotalPoints;
    }

    /// <summary>
    /// A locked bird unlocks once the total high score reaches its limit, or once it is bought; it
    /// never locks again.
    /// </summary>
    public void CheckAvailability()
    {
        if (available != 2)
            return;
        if ((limitTotalPoints != -1 && GameService.highScoreTotal >= limitTotalPoints)
            || StaticVariables.instance.gamePayment.IsProductPurchased(name))
        {
            available = 0;
            availabilityChanged = true;
        }
    }

    public bool IsBirdAvailableToSelect()
    {
        return availableToSelect;
    }

    public void BirdAvailableForSelect(bool free)
    {
        availableToSelect = free;
    }

    public void BuyBird(IPurchasable[] buyers)
    {
        StaticVariables.instance.gamePayment.PurchaseProduct(name, buyers);
    }
}
