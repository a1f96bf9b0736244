/*
 * Exposes the page view's annotation-mark operations as ICommand objects that controls can bind
 * to. Each command pairs an Execute method with a CanExecute predicate. The Execute method checks
 * the argument, confirms that AnnotationsAreAvailable returns true, and then forwards to a helper
 * that calls activeAnnotation. The predicate mostly requires only a Display with an ARTPage. Every
 * command property builds its command on first read and caches it in a field, so later reads and
 * all bindings share the same instance.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ImageGear.ART;
using ImageGear.Core;
using ImageGear.Display;

namespace ImageGear.Windows.Controls
{
	/// <summary>
	/// Manages a common set of user control methods and methods associated with ImGear ART page annotation mark objects.
	/// </summary>
	public partial class PageView
	{
		#region Implementation of IImGearCommandManager

		#region MarkCopy

		/// <summary>
		/// The first read builds the command from CopyMarks and CanCopyMarks and stores it in
		/// copyMarkCommand. Every later read returns that stored object, so enable-state updates
		/// reach every control bound to it.
		/// </summary>
		public ICommand MarkCopyCommand
		{
			get
			{
				if (copyMarkCommand == null)
				{
					copyMarkCommand = new ImGearDelegateCommand(new Action<object>(CopyMarks), new ImGearFunc<object, bool>(CanCopyMarks), this);
				}
				return copyMarkCommand;
			}
		}

		#endregion

		#region MarkPaste

		/// <summary>
		/// The argument is ignored. Pasting happens only after AnnotationsAreAvailable returns
		/// true, and DoPaste then does its own check for an active annotation.
		/// </summary>
		private void ExecutePaste(object arg)
		{
			if (AnnotationsAreAvailable())
			{
				DoPaste();
			}
		}

		private void DoPaste()
		{
			// Without this check, a paste with no active annotation would throw a
			// NullReferenceException. With it, the call does nothing.
			if (activeAnnotation != null)
			{
				activeAnnotation.PasteMark();
			}
		}

		/// <summary>
		/// This is the only predicate here that also requires isFocused, so paste stays disabled
		/// while the view lacks focus even when a page is loaded. Display is tested before
		/// Display.ARTPage so the second test cannot dereference null.
		/// </summary>
		private bool CanPaste(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;
			if (isFocused == false) return false;

			return true;
		}

		public ICommand MarkPasteCommand
		{
			get
			{
				if (pasteMarkCommand == null)
				{
					pasteMarkCommand = new ImGearDelegateCommand(new Action<object>(ExecutePaste), new ImGearFunc<object, bool>(CanPaste), this);
				}
				return pasteMarkCommand;
			}
		}

		#endregion

		#region MarkDelete

		/// <summary>
		/// The argument is ignored. The command acts only when annotations are available and an
		/// active annotation exists.
		/// </summary>
		private void ExecuteDelete(object arg)
		{
			if (AnnotationsAreAvailable())
			{
				DeleteMarks();
			}
		}

		private void DeleteMarks()
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.DeleteMark();
			}
		}

		/// <summary>
		/// This predicate does not look at activeAnnotation or the mark count, so Delete can appear
		/// enabled on an empty page. Execute then relies on its own checks to do nothing.
		/// </summary>
		private bool CanDelete(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;
			return true;
		}

		public ICommand MarkDeleteCommand
		{
			get
			{
				if (deleteMarkCommand == null)
				{
					deleteMarkCommand = new ImGearDelegateCommand(new Action<object>(ExecuteDelete), new ImGearFunc<object, bool>(CanDelete), this);
				}
				return deleteMarkCommand;
			}
		}

		#endregion

		#region MarkBringToFront

		private void ExecuteBringToFront(object arg)
		{
			if (AnnotationsAreAvailable())
			{
				BringMarksToFront();
			}
		}

		private void BringMarksToFront()
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.BringMarkToFront();
			}
		}

		/// <summary>
		/// The direct cast assumes Display.ARTPage is an ImGearARTPage. The command is enabled only
		/// when there is more than one mark: a MarkCount of 1 gives false and 2 gives true.
		/// </summary>
		private bool CanBringToFront(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			if (((ImGearARTPage) this.Display.ARTPage).MarkCount > 1)
			{
				return true;
			}

			return false;
		}

		public ICommand MarkBringToFrontCommand
		{
			get
			{
				if (bringToFrontCommand == null)
				{
					bringToFrontCommand = new ImGearDelegateCommand(new Action<object>(ExecuteBringToFront), new ImGearFunc<object, bool>(CanBringToFront), this);
				}
				return bringToFrontCommand;
			}
		}

		#endregion

		#region MarkSendToBack

		private void ExecuteSendToBack(object arg)
		{
			if (AnnotationsAreAvailable())
			{
				SendMarksToBack();
			}
		}

		private void SendMarksToBack()
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SendMarkToBack();
			}
		}

		/// <summary>
		/// This uses the same rule as CanBringToFront: a non-null Display and ARTPage plus a
		/// MarkCount above 1. With zero or one mark, the command stays disabled.
		/// </summary>
		private bool CanSendToBack(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			if (((ImGearARTPage) this.Display.ARTPage).MarkCount > 1)
			{
				return true;
			}

			return false;
		}

		public ICommand MarkSendToBackCommand
		{
			get
			{
				if (sendToBackCommand == null)
				{
					sendToBackCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSendToBack), new ImGearFunc<object, bool>(CanSendToBack), this);
				}
				return sendToBackCommand;
			}
		}

		#endregion

		#region SetMarkThickness

		/// <summary>
		/// The argument is parsed before anything else, and any negative result stops the method
		/// before the availability check. For example, a parsed 5 ends in SetMarkThickness(5),
		/// while a parsed -1 makes no call at all.
		/// </summary>
		private void ExecuteSetThickness(object arg)
		{
			int newThickness = ParseIntParameter(arg);

			if (newThickness >= 0)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyThickness(newThickness);
				}
			}
		}

		private void ApplyThickness(int newThickness)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkThickness(newThickness);
			}
		}

		/// <summary>
		/// The argument is never examined here. The command can therefore look enabled for a
		/// parameter that ExecuteSetThickness later drops as negative.
		/// </summary>
		private bool CanSetThickness(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkThicknessCommand
		{
			get
			{
				if (thicknessCommand == null)
				{
					thicknessCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetThickness), new ImGearFunc<object, bool>(CanSetThickness), this);
				}
				return thicknessCommand;
			}
		}

		#endregion

		#region SetMarkStartHeadType

		/// <summary>
		/// The type test accepts only a boxed ImGearARTLineHeadType. Null, a string or an int does
		/// nothing, so the command parameter must be the enum value itself.
		/// </summary>
		private void ExecuteSetStartHeadType(object arg)
		{
			if (arg is ImGearARTLineHeadType)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyStartHeadType((ImGearARTLineHeadType) arg);
				}
			}
		}

		private void ApplyStartHeadType(ImGearARTLineHeadType newStartHeadType)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkStartHeadType(newStartHeadType);
			}
		}

		private bool CanSetStartHeadType(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkStartHeadTypeCommand
		{
			get
			{
				if (startHeadTypeCommand == null)
				{
					startHeadTypeCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetStartHeadType), new ImGearFunc<object, bool>(CanSetStartHeadType), this);
				}
				return startHeadTypeCommand;
			}
		}

		#endregion

		#region SetMarkEndHeadType

		/// <summary>
		/// The same type gate applies as for the start head. A valid value is routed to
		/// SetMarkEndHeadType instead.
		/// </summary>
		private void ExecuteSetEndHeadType(object arg)
		{
			if (arg is ImGearARTLineHeadType)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyEndHeadType((ImGearARTLineHeadType) arg);
				}
			}
		}

		private void ApplyEndHeadType(ImGearARTLineHeadType newEndHeadType)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkEndHeadType(newEndHeadType);
			}
		}

		private bool CanSetEndHeadType(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkEndHeadTypeCommand
		{
			get
			{
				if (endHeadTypeCommand == null)
				{
					endHeadTypeCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetEndHeadType), new ImGearFunc<object, bool>(CanSetEndHeadType), this);
				}
				return endHeadTypeCommand;
			}
		}

		#endregion

		#region SetMarkStyle

		/// <summary>
		/// Only a boxed ImGearARTPenStyle passes the test. Any other argument, including null,
		/// leaves the mark unchanged without raising an error.
		/// </summary>
		private void ExecuteSetStyle(object arg)
		{
			if (arg is ImGearARTPenStyle)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyStyle((ImGearARTPenStyle) arg);
				}
			}
		}

		private void ApplyStyle(ImGearARTPenStyle newStyle)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkStyle(newStyle);
			}
		}

		private bool CanSetStyle(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkStyleCommand
		{
			get
			{
				if (styleCommand == null)
				{
					styleCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetStyle), new ImGearFunc<object, bool>(CanSetStyle), this);
				}
				return styleCommand;
			}
		}

		#endregion

		#region SetMarkPrecision

		/// <summary>
		/// This shares the thickness rule: zero and positive parsed values go through, and negative
		/// ones are dropped silently. For example, a parsed 0 still calls SetMarkPrecision(0).
		/// </summary>
		private void ExecuteSetPrecision(object arg)
		{
			int newPrecision = ParseIntParameter(arg);

			if (newPrecision >= 0)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyPrecision(newPrecision);
				}
			}
		}

		private void ApplyPrecision(int precision)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkPrecision(precision);
			}
		}

		private bool CanSetPrecision(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkPrecisionCommand
		{
			get
			{
				if (precisionCommand == null)
				{
					precisionCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetPrecision), new ImGearFunc<object, bool>(CanSetPrecision), this);
				}
				return precisionCommand;
			}
		}

		#endregion

		#region SetMarkOrientation

		/// <summary>
		/// Only an ImGearOrientationModes argument passes. Other types fall through with no effect,
		/// even though CanSetOrientation reports the command as enabled.
		/// </summary>
		private void ExecuteSetOrientation(object arg)
		{
			if (arg is ImGearOrientationModes)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyOrientation((ImGearOrientationModes) arg);
				}
			}
		}

		private void ApplyOrientation(ImGearOrientationModes newOrientation)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkOrientation(newOrientation);
			}
		}

		private bool CanSetOrientation(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkOrientationCommand
		{
			get
			{
				if (orientationCommand == null)
				{
					orientationCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetOrientation), new ImGearFunc<object, bool>(CanSetOrientation), this);
				}
				return orientationCommand;
			}
		}

		#endregion

		#region SetMarkImageFitMode

		/// <summary>
		/// An ImGearFitModes argument is required. A mismatched argument is ignored here rather
		/// than rejected by CanSetImageFitMode.
		/// </summary>
		private void ExecuteSetImageFitMode(object arg)
		{
			if (arg is ImGearFitModes)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyImageFitMode((ImGearFitModes) arg);
				}
			}
		}

		private void ApplyImageFitMode(ImGearFitModes newMode)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkImageFitMode(newMode);
			}
		}

		private bool CanSetImageFitMode(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;
			return true;
		}

		public ICommand SetMarkImageFitModeCommand
		{
			get
			{
				if (imageFitModeCommand == null)
				{
					imageFitModeCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetImageFitMode), new ImGearFunc<object, bool>(CanSetImageFitMode), this);
				}
				return imageFitModeCommand;
			}
		}

		#endregion

		#region SetMarkClosed

		/// <summary>
		/// The argument must be a boxed bool. A text value such as "True" fails the type test and
		/// does nothing. Both true and false are forwarded unchanged to CloseMark.
		/// </summary>
		private void ExecuteSetClosed(object arg)
		{
			if (arg is bool)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyClosed((bool) arg);
				}
			}
		}

		private void ApplyClosed(bool isClosed)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.CloseMark(isClosed);
			}
		}

		private bool CanSetClosed(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkClosedCommand
		{
			get
			{
				if (closedCommand == null)
				{
					closedCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetClosed), new ImGearFunc<object, bool>(CanSetClosed), this);
				}
				return closedCommand;
			}
		}

		#endregion

		#region SetMarkStartLength

		/// <summary>
		/// The start head length follows the same parse-then-gate pattern as thickness. Zero is
		/// accepted and anything below zero makes no call.
		/// </summary>
		private void ExecuteSetStartLength(object arg)
		{
			int newStartHeadLength = ParseIntParameter(arg);
			if (newStartHeadLength >= 0)
			{
				if (AnnotationsAreAvailable())
				{
					ApplyStartLength(newStartHeadLength);
				}
			}
		}

		private void ApplyStartLength(int startHeadLength)
		{
			if (activeAnnotation != null)
			{
				activeAnnotation.SetMarkStartHeadLength(startHeadLength);
			}
		}

		/// <summary>
		/// Like most predicates here, this checks only Display and ARTPage. Argument validity and
		/// the active annotation are left to the execute path.
		/// </summary>
		private bool CanSetStartLength(object arg)
		{
			if (this.Display == null) return false;
			if (this.Display.ARTPage == null) return false;

			return true;
		}

		public ICommand SetMarkStartLengthCommand
		{
			get
			{
				if (startLengthCommand == null)
				{
					startLengthCommand = new ImGearDelegateCommand(new Action<object>(ExecuteSetStartLength), new ImGearFunc<object, bool>(CanSetStartLength), this);
				}
				return startLengthCommand;
			}
		}

		#endregion

		#endregion
	}
}
