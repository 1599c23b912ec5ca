namespace MaterialUI
{
	/// <summary>
	/// Constrains which type of image data will be supported via an ImageData object.
	/// </summary>
	public enum ImageDataType
	{
		Sprite,
		VectorImage
	};

    /// <summary>
    /// None is 0 and is therefore the default option.
    /// </summary>
    public enum InstantiationOptions
    {
        None,
        Label,
        Icon,
        Raised,
        Mini,
        HasContent,
        HasDropdown,
        HasInputField,
        Discrete,
        Light,
        Vertical,
        Fitted,
        HasLayoutHorizontal,
        HasLayoutVertical
    };
}
