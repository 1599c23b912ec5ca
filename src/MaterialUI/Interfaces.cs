/*
 * Contracts for holding an OptionDataList, creating and destroying ripples described by
 * RippleData, and validating a MaterialInputField's text after Init.
 */
namespace MaterialUI
{
	public interface IOptionDataListContainer
	{
		OptionDataList optionDataList { get; set; }
	}

	public interface IRippleCreator
	{
		void OnCreateRipple();
		void OnDestroyRipple();
		RippleData rippleData { get; }
	}

	public interface ITextValidator
	{
		void Init(MaterialInputField materialInputField);
		bool IsTextValid();
	}
}
