namespace ArcsForGISESRI1061
{
    /// <summary>
    /// The area types the chart shows; the value is the type column of the areas table.
    /// </summary>
    public enum AreaTypesEnum
    {
        deforest,
        harvest,
        thin
    }
}
