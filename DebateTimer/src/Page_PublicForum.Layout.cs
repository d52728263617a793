/*
 * Builds the page's visual tree in code. A scrolling column holds a team grid with two switches
 * and two position labels, five framed sections of timer buttons and a sizing layout, and a
 * toolbar of icon controls sits below the scroll area. InitializeComponent creates each control
 * and resolves its style through GetResource. It registers the named controls in the page's name
 * scope, and the helpers for sections, buttons and frames use the same lookup and registration
 * path.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DebateTimer
{
	public partial class Page_PublicForum : CPageBase
	{
		private StackLayout layout_TeamConfig, layout_Stuff, layout_ForSizing, Construction, Rebuttal, Summary, FinalFocus, PrepTime;
		private Label label_PositionTeam1, label_PositionTeam2;
		private Switch switch_Order, switch_Position;
		private CDebateTimerButton button_Constructive1_Left, button_Constructive1_Right, button_Constructive1_Center,
			button_Constructive2_Left, button_Constructive2_Right, button_Constructive2_Center,
			button_Rebuttal_Left, button_Rebuttal_Right, button_Rebuttal_Center,
			button_FinalFocus_Left, button_FinalFocus_Right, button_Prep_Left, button_Prep_Right;
		private ImageButton button_Settings, button_CoinFlip, button_Reset;
		private Image image_AudioMute;

		/// <summary>
		/// Every control field above stays null until this method has run.
		/// </summary>
		private void InitializeComponent()
		{
			INameScope nameScope = NameScope.GetNameScope(this);
			if (nameScope == null)
			{
				nameScope = new NameScope();
			}
			NameScope.SetNameScope(this, nameScope);

			Resources = new ResourceDictionary();

			//Page root
			StackLayout layoutRoot = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = (Color)GetResource("Color_Theme_Background"),
				Padding = new Thickness(5d)
			};

			ScrollView scrollView = new ScrollView
			{
				Orientation = ScrollOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			StackLayout layoutScroll = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			//Team configuration
			layout_TeamConfig = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			RegisterName(nameScope, "layout_TeamConfig", layout_TeamConfig);

			Grid gridTeams = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			gridTeams.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			gridTeams.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			gridTeams.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			gridTeams.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

			Label labelTeam1 = new Label
			{
				Text = "Team 1",
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow(labelTeam1, 0);
			Grid.SetColumn(labelTeam1, 0);
			gridTeams.Children.Add(labelTeam1);

			Label labelTeam2 = new Label
			{
				Text = "Team 2",
				FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
				FontAttributes = FontAttributes.Bold,
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow(labelTeam2, 0);
			Grid.SetColumn(labelTeam2, 2);
			gridTeams.Children.Add(labelTeam2);

			label_PositionTeam1 = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			RegisterName(nameScope, "label_PositionTeam1", label_PositionTeam1);
			Grid.SetRow(label_PositionTeam1, 1);
			Grid.SetColumn(label_PositionTeam1, 0);
			gridTeams.Children.Add(label_PositionTeam1);

			StackLayout layoutSwitches = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(layoutSwitches, 1);
			Grid.SetColumn(layoutSwitches, 1);

			switch_Order = new Switch { HorizontalOptions = LayoutOptions.Center };
			RegisterName(nameScope, "switch_Order", switch_Order);
			layoutSwitches.Children.Add(switch_Order);

			switch_Position = new Switch { HorizontalOptions = LayoutOptions.Center };
			RegisterName(nameScope, "switch_Position", switch_Position);
			layoutSwitches.Children.Add(switch_Position);

			gridTeams.Children.Add(layoutSwitches);

			label_PositionTeam2 = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			RegisterName(nameScope, "label_PositionTeam2", label_PositionTeam2);
			Grid.SetRow(label_PositionTeam2, 1);
			Grid.SetColumn(label_PositionTeam2, 2);
			gridTeams.Children.Add(label_PositionTeam2);

			layout_TeamConfig.Children.Add(gridTeams);
			layoutScroll.Children.Add(layout_TeamConfig);

			//Speeches
			layout_Stuff = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			RegisterName(nameScope, "layout_Stuff", layout_Stuff);

			//1st Constructive
			Construction = CreateIteration(nameScope, "Construction", "style_Iteration");
			button_Constructive1_Left = CreateTimerButton(nameScope, "button_Constructive1_Left");
			button_Constructive1_Right = CreateTimerButton(nameScope, "button_Constructive1_Right");
			button_Constructive1_Center = CreateTimerButton(nameScope, "button_Constructive1_Center");
			AddSection(Construction, "1st Constructive", button_Constructive1_Left, button_Constructive1_Right, button_Constructive1_Center);

			//2nd Constructive
			Rebuttal = CreateIteration(nameScope, "Rebuttal", "style_Iteration");
			button_Constructive2_Left = CreateTimerButton(nameScope, "button_Constructive2_Left");
			button_Constructive2_Right = CreateTimerButton(nameScope, "button_Constructive2_Right");
			button_Constructive2_Center = CreateTimerButton(nameScope, "button_Constructive2_Center");
			AddSection(Rebuttal, "2nd Constructive", button_Constructive2_Left, button_Constructive2_Right, button_Constructive2_Center);

			//Rebuttal
			Summary = CreateIteration(nameScope, "Summary", "style_Iteration");
			button_Rebuttal_Left = CreateTimerButton(nameScope, "button_Rebuttal_Left");
			button_Rebuttal_Right = CreateTimerButton(nameScope, "button_Rebuttal_Right");
			button_Rebuttal_Center = CreateTimerButton(nameScope, "button_Rebuttal_Center");
			AddSection(Summary, "Rebuttal", button_Rebuttal_Left, button_Rebuttal_Right, button_Rebuttal_Center);

			//Final Focus
			FinalFocus = CreateIteration(nameScope, "FinalFocus", "style_Iteration");
			button_FinalFocus_Left = CreateTimerButton(nameScope, "button_FinalFocus_Left");
			button_FinalFocus_Right = CreateTimerButton(nameScope, "button_FinalFocus_Right");
			AddSection(FinalFocus, "Final Focus / 2nd Rebuttal", button_FinalFocus_Left, button_FinalFocus_Right, null);

			//Prep Time
			PrepTime = CreateIteration(nameScope, "PrepTime", "style_PrepTime");
			button_Prep_Left = CreateTimerButton(nameScope, "button_Prep_Left");
			button_Prep_Right = CreateTimerButton(nameScope, "button_Prep_Right");
			AddSection(PrepTime, "Prep Time", button_Prep_Left, button_Prep_Right, null);

			layout_Stuff.Children.Add(CreateFrame(Construction));
			layout_Stuff.Children.Add(CreateFrame(Rebuttal));
			layout_Stuff.Children.Add(CreateFrame(Summary));
			layout_Stuff.Children.Add(CreateFrame(FinalFocus));
			layout_Stuff.Children.Add(CreateFrame(PrepTime));

			layoutScroll.Children.Add(layout_Stuff);

			layout_ForSizing = new StackLayout
			{
				Style = (Style)GetResource("style_LayoutForSizing")
			};
			RegisterName(nameScope, "layout_ForSizing", layout_ForSizing);
			layoutScroll.Children.Add(layout_ForSizing);

			scrollView.Content = layoutScroll;
			layoutRoot.Children.Add(scrollView);

			//Toolbar
			StackLayout layoutToolbar = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			button_Settings = new ImageButton
			{
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Style = (Style)GetResource("style_TooolbarIconButton")
			};
			RegisterName(nameScope, "button_Settings", button_Settings);
			layoutToolbar.Children.Add(button_Settings);

			image_AudioMute = new Image
			{
				Style = (Style)GetResource("style_TooolbarIconImage")
			};
			RegisterName(nameScope, "image_AudioMute", image_AudioMute);
			layoutToolbar.Children.Add(image_AudioMute);

			button_CoinFlip = new ImageButton
			{
				Style = (Style)GetResource("style_TooolbarIconButton")
			};
			RegisterName(nameScope, "button_CoinFlip", button_CoinFlip);
			layoutToolbar.Children.Add(button_CoinFlip);

			button_Reset = new ImageButton
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Style = (Style)GetResource("style_TooolbarIconButton")
			};
			RegisterName(nameScope, "button_Reset", button_Reset);
			layoutToolbar.Children.Add(button_Reset);

			layoutRoot.Children.Add(layoutToolbar);

			Content = layoutRoot;
		}

		private StackLayout CreateIteration(INameScope nameScope, string name, string styleKey)
		{
			StackLayout iteration = new StackLayout
			{
				Style = (Style)GetResource(styleKey)
			};
			RegisterName(nameScope, name, iteration);
			return iteration;
		}

		private CDebateTimerButton CreateTimerButton(INameScope nameScope, string name)
		{
			CDebateTimerButton button = new CDebateTimerButton
			{
				Style = (Style)GetResource("style_Timer")
			};
			RegisterName(nameScope, name, button);
			return button;
		}

		//Builds the section name, the two team timers and the optional shared timer inside an iteration
		private void AddSection(StackLayout iteration, string sectionName, CDebateTimerButton buttonLeft, CDebateTimerButton buttonRight, CDebateTimerButton buttonCenter)
		{
			StackLayout layoutIterationTeams = new StackLayout
			{
				Style = (Style)GetResource("style_IterationTeams")
			};

			layoutIterationTeams.Children.Add(new Label
			{
				Text = sectionName,
				Style = (Style)GetResource("style_SectionName")
			});

			StackLayout layoutTeams = new StackLayout
			{
				Style = (Style)GetResource("style_Teams")
			};
			layoutTeams.Children.Add(buttonLeft);
			layoutTeams.Children.Add(buttonRight);
			layoutIterationTeams.Children.Add(layoutTeams);

			// Final Focus and Prep Time pass null, so those sections get only the left and right
			// timers.
			if (buttonCenter != null)
			{
				layoutIterationTeams.Children.Add(buttonCenter);
			}

			iteration.Children.Add(layoutIterationTeams);
		}

		private Frame CreateFrame(View content)
		{
			return new Frame
			{
				Style = (Style)GetResource("style_Frame"),
				Content = content
			};
		}

		/// <summary>
		/// InitializeComponent replaces Resources with an empty dictionary, so lookups made during
		/// it fall through to the application's resources. A missing key returns null, which leaves
		/// a style cast as a null Style.
		/// </summary>
		private object GetResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out object value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		private static void RegisterName(INameScope nameScope, string name, Element element)
		{
			nameScope.RegisterName(name, element);
			// A StyleId that is already set is kept, and only an unset one takes the registered
			// name.
			if (element.StyleId == null)
			{
				element.StyleId = name;
			}
		}
	}
}
