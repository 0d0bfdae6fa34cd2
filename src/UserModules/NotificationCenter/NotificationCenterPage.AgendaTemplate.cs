/*
 * Builds, in code, the visual tree for one agenda row of a list: a bordered card with a header
 * (curriculum name, cancellation text or approval status, and an expand arrow) and a details
 * section (brief, teacher, attachment and link counts). Most text and visibility are bound to the
 * row's item. Tap commands instead come from the binding context of page elements located with
 * FindByName, and each tap passes the row item as its parameter. Styles, colors and converters are
 * fetched by key through GetTemplateResource, which checks page resources before application
 * resources and throws on a missing key.
 */
using System.Collections.Generic;
using FFImageLoading.Maui;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace pelriTia.MobileApp.Views.UserModules.NotificationCenter;

public partial class NotificationCenterPage : ContentPage
{
	/// <summary>
	/// Each call creates a fresh tree and returns it as a ViewCell typed as object. Nothing is
	/// cached, so every call looks up the resources and named elements again.
	/// </summary>
	private object LoadDataTemplate()
	{
		var rootGrid = new Grid { Padding = new Thickness(0d, 0d, 0d, 0d) };
		// Column 0 is Auto and receives no child, so it takes no width and all content sits in the
		// star column 1.
		rootGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
		rootGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

		var outerStack = new StackLayout { Padding = new Thickness(2d) };
		Grid.SetColumn(outerStack, 1);

		var borderFrame = new Frame
		{
			CornerRadius = 0f,
			HasShadow = false,
			BorderColor = Colors.Silver,
			Padding = new Thickness(1d),
			IsClippedToBounds = true
		};

		var contentStack = new StackLayout { BackgroundColor = Colors.WhiteSmoke };

		// Curriculum header with status and expand arrow
		var curriculumFrame = new Frame
		{
			Padding = new Thickness(0d),
			HasShadow = false,
			BorderColor = Colors.Transparent
		};
		// The header frame and the curriculum label inside it pass CurriculumName through the same
		// converter, so the two follow the same visibility rule.
		curriculumFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurriculumName", converter: (IValueConverter)GetTemplateResource("visiblityConverter")));
		curriculumFrame.CornerRadius = 5f;

		var curriculumGrid = new Grid
		{
			RowSpacing = 1d,
			Padding = new Thickness(10d, 5d, 10d, 5d)
		};
		// Five Auto rows are declared, but children are placed only in rows 0 and 1. Unused Auto
		// rows with no content collapse to zero height.
		curriculumGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		curriculumGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		curriculumGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		curriculumGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		curriculumGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
		// The 0.6 and 0.4 star weights split the width 60/40. For example, a 300-unit-wide grid
		// minus its 10+10 horizontal padding leaves 280, which gives columns of 168 and 112.
		curriculumGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.6, GridUnitType.Star)));
		curriculumGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(0.4, GridUnitType.Star)));

		var curriculumLabel = new Label();
		curriculumLabel.SetValue(VisualElement.StyleProperty, GetTemplateResource("TitleLabelStyle"));
		curriculumLabel.FontSize = 14d;
		Grid.SetRow(curriculumLabel, 0);
		curriculumLabel.SetBinding(Label.TextProperty, new Binding("CurriculumName"));
		curriculumLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("CurriculumName", converter: (IValueConverter)GetTemplateResource("visiblityConverter")));
		Grid.SetColumn(curriculumLabel, 0);
		curriculumLabel.Padding = new Thickness(0d);
		Grid.SetColumnSpan(curriculumLabel, 2);
		curriculumGrid.Children.Add(curriculumLabel);

		// This label and statusGrid occupy the same cell (row 1, spanning both columns). The label
		// binds IsDeleted directly, while statusGrid binds the same flag through
		// ReverseBoolValueConverter.
		var cancelledLabel = new Label();
		cancelledLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleted"));
		Grid.SetRow(cancelledLabel, 1);
		Grid.SetColumn(cancelledLabel, 0);
		Grid.SetColumnSpan(cancelledLabel, 2);
		// Binding to "." hands the whole row item to the converter rather than a single property,
		// so the converter produces the cancellation text from the item itself.
		cancelledLabel.SetBinding(Label.TextProperty, new Binding(".", converter: (IValueConverter)GetTemplateResource("AgendaCancellationTextConverter")));
		cancelledLabel.TextColor = Colors.Red;
		curriculumGrid.Children.Add(cancelledLabel);

		var statusGrid = new Grid
		{
			HorizontalOptions = LayoutOptions.StartAndExpand,
			Padding = new Thickness(0d)
		};
		Grid.SetRow(statusGrid, 1);
		Grid.SetColumn(statusGrid, 0);
		Grid.SetColumnSpan(statusGrid, 2);
		statusGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleted", converter: (IValueConverter)GetTemplateResource("ReverseBoolValueConverter")));

		// The approved and pending labels sit stacked in the single cell of this grid. Which one
		// shows depends on IsApproved and IsPending, and the whole group is governed by
		// ApprovalStatus.
		var approvalGrid = new Grid { Padding = new Thickness(0d) };
		approvalGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("ApprovalStatus", converter: (IValueConverter)GetTemplateResource("visiblityConverter")));

		var approvedLabel = new Label { Text = "Approved" };
		approvedLabel.SetValue(VisualElement.StyleProperty, GetTemplateResource("TitleLabelStyle"));
		approvedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsApproved"));
		approvedLabel.SetValue(Label.TextColorProperty, GetTemplateResource("ApprovedTextColor"));
		approvalGrid.Children.Add(approvedLabel);

		var pendingLabel = new Label { Text = "Pending" };
		pendingLabel.SetValue(VisualElement.StyleProperty, GetTemplateResource("TitleLabelStyle"));
		pendingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPending"));
		pendingLabel.SetValue(Label.TextColorProperty, GetTemplateResource("PendingTextColor"));
		approvalGrid.Children.Add(pendingLabel);

		statusGrid.Children.Add(approvalGrid);
		curriculumGrid.Children.Add(statusGrid);

		var arrowImage = new CachedImage();
		arrowImage.SetBinding(CachedImage.SourceProperty, new Binding("ArrowImageSource"));
		Grid.SetRow(arrowImage, 0);
		Grid.SetColumn(arrowImage, 1);
		arrowImage.HorizontalOptions = LayoutOptions.EndAndExpand;
		// The arrow keeps its laid-out size but is drawn at 80% around its centre.
		arrowImage.Scale = 0.8;

		var arrowTap = new TapGestureRecognizer();
		// The command is read from the BindingContext of the element named beamGroupedgendaList,
		// not from the row item. The other taps in this template use the element named
		// notificationPage instead. The parameter binding on the next line sends the row item to
		// that command.
		arrowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ArrowClickedCommand", source: FindByName("beamGroupedgendaList")));
		arrowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		arrowImage.GestureRecognizers.Add(arrowTap);
		curriculumGrid.Children.Add(arrowImage);

		curriculumFrame.Content = curriculumGrid;
		contentStack.Children.Add(curriculumFrame);

		// Agenda details
		var detailsFrame = new Frame
		{
			CornerRadius = 5f,
			Padding = new Thickness(0d),
			HasShadow = false,
			Margin = new Thickness(0d, 5d, 0d, 0d),
			BorderColor = Colors.Silver
		};
		// Visibility binds to AgendaDetailsVisibility with no converter, unlike most other
		// visibility bindings in this template.
		detailsFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("AgendaDetailsVisibility"));
		detailsFrame.IsClippedToBounds = true;

		var detailsGrid = new Grid
		{
			RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto)),
			ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star)),
			Padding = new Thickness(10d, 5d, 10d, 5d)
		};

		var briefLabel = new Label();
		briefLabel.SetBinding(Label.TextProperty, new Binding("AgendaBrief"));
		Grid.SetRow(briefLabel, 0);
		Grid.SetColumn(briefLabel, 0);
		Grid.SetColumnSpan(briefLabel, 2);
		briefLabel.Padding = new Thickness(0d);
		briefLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AgendaBrief", converter: (IValueConverter)GetTemplateResource("visiblityConverter")));
		briefLabel.SetValue(VisualElement.StyleProperty, GetTemplateResource("DescriptionLabelStyle"));
		detailsGrid.Children.Add(briefLabel);

		var teacherLabel = new Label();
		teacherLabel.SetBinding(Label.TextProperty, new Binding("TeacherName"));
		Grid.SetRow(teacherLabel, 1);
		Grid.SetColumn(teacherLabel, 0);
		teacherLabel.FontAttributes = FontAttributes.Bold;
		teacherLabel.SetValue(VisualElement.StyleProperty, GetTemplateResource("DateLabelStyle"));
		// Visibility comes from the page's BindingContext rather than the item, so
		// IsCreatorVisible shows or hides the teacher name on every row at once.
		teacherLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsCreatorVisible", source: FindByName("notificationPage")));
		teacherLabel.VerticalOptions = LayoutOptions.EndAndExpand;
		detailsGrid.Children.Add(teacherLabel);

		var attachmentsLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand };
		Grid.SetRow(attachmentsLabel, 1);
		Grid.SetColumn(attachmentsLabel, 1);
		// The attachments label is shown or hidden by passing AttachmentCount through
		// intToBoolValueConverter. The same converter is used for the links count below.
		attachmentsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("AttachmentCount", converter: (IValueConverter)GetTemplateResource("intToBoolValueConverter")));

		var attachmentsSpan = new Span();
		// The string format wraps the count, so an AttachmentCount of 3 is displayed as
		// "Attachments (3)".
		attachmentsSpan.SetBinding(Span.TextProperty, new Binding("AttachmentCount", stringFormat: "Attachments ({0})"));
		attachmentsSpan.SetValue(Span.TextColorProperty, GetTemplateResource("LightGrayColor"));
		attachmentsSpan.TextDecorations = TextDecorations.Underline;
		attachmentsSpan.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));

		var attachmentsText = new FormattedString();
		attachmentsText.Spans.Add(attachmentsSpan);
		attachmentsLabel.FormattedText = attachmentsText;

		// Here the tap recognizer is attached to the whole label. For links it is attached to the
		// span instead.
		var attachmentTap = new TapGestureRecognizer();
		attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentClickCommand", source: FindByName("notificationPage")));
		attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		attachmentsLabel.GestureRecognizers.Add(attachmentTap);
		detailsGrid.Children.Add(attachmentsLabel);

		var linksLabel = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
		Grid.SetRow(linksLabel, 2);
		Grid.SetColumn(linksLabel, 0);
		linksLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("WebsiteLinksCount", converter: (IValueConverter)GetTemplateResource("intToBoolValueConverter")));

		var linksSpan = new Span();
		// A WebsiteLinksCount of 2 is displayed as "Links (2)".
		linksSpan.SetBinding(Span.TextProperty, new Binding("WebsiteLinksCount", stringFormat: "Links ({0})"));
		linksSpan.SetValue(Span.TextColorProperty, GetTemplateResource("LightGrayColor"));
		linksSpan.TextDecorations = TextDecorations.Underline;
		linksSpan.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Span));

		var linksTap = new TapGestureRecognizer();
		linksTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.LinksClickCommand", source: FindByName("notificationPage")));
		linksTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
		// Only the span carries this recognizer, so taps elsewhere on the links label do not
		// invoke LinksClickCommand.
		linksSpan.GestureRecognizers.Add(linksTap);

		var linksText = new FormattedString();
		linksText.Spans.Add(linksSpan);
		linksLabel.FormattedText = linksText;
		detailsGrid.Children.Add(linksLabel);

		detailsFrame.Content = detailsGrid;
		contentStack.Children.Add(detailsFrame);

		// The pieces are assembled inside-out: content stack into border frame, border frame into
		// outer stack, outer stack into the root grid's star column.
		borderFrame.Content = contentStack;
		outerStack.Children.Add(borderFrame);
		rootGrid.Children.Add(outerStack);

		return new ViewCell { View = rootGrid };
	}

	/// <summary>
	/// Page resources are searched first, so a page-level key shadows an application-level key of
	/// the same name. When Application.Current is null, only the page is searched. Callers cast the
	/// result directly, so a value of the wrong type fails at the cast, while an absent key throws
	/// KeyNotFoundException here.
	/// </summary>
	private object GetTemplateResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;
		throw new KeyNotFoundException($"StaticResource not found for key {key}");
	}
}
