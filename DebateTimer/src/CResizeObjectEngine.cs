/*
 * Tests whether a timer's name fits on its button without wrapping. The constructor finds a named
 * StackLayout on the page and adds an invisible button to it. DoesNameFitButton copies the target
 * button's font and width onto that button, lays it out empty and then with the name, and reports
 * a fit unless the height grew. CreateResizeEngine wraps construction and yields null when it
 * fails.
 */
using System;

using Xamarin.Forms;

namespace DebateTimer
{
  public class CResizeObjectEngine
  {
    private StackLayout m_layoutForSizing;
    private CDebateTimerButton m_timerButtonForSizing;

    //------------------------
    public CResizeObjectEngine ( Page myPage )
    {
      try
      {
        // If the page lacks this layout, no sizing button exists and every name is reported as
        // fitting.
        m_layoutForSizing = myPage.FindByName<StackLayout> ( Constants._DEFAULT_PAGE_RESIZING_LAYOUT_NAME );
        if ( null != m_layoutForSizing )
        {
          m_timerButtonForSizing = new CDebateTimerButton ();
          m_timerButtonForSizing.HorizontalOptions = LayoutOptions.Center;
          m_timerButtonForSizing.VerticalOptions = LayoutOptions.Center;
          m_timerButtonForSizing.BackgroundColor = Color.Transparent;
          m_timerButtonForSizing.TextColor = Color.Transparent;
          m_timerButtonForSizing.BorderColor = Color.Transparent;
          m_timerButtonForSizing.BorderWidth = 0;

          m_timerButtonForSizing.WidthRequest = -1;
          m_timerButtonForSizing.HeightRequest = -1;

          m_layoutForSizing.Children.Add ( m_timerButtonForSizing );
        }
      }
      catch
      {
        // Any failure is replaced by a plain Exception, which CreateResizeEngine turns into a null
        // engine.
        throw new Exception ();
      }
    }

    //--------------------------------------
    public bool DoesNameFitButton ( CTimer myTimer )
    {
      bool b = true;
      if ( null != myTimer && null != myTimer.Context )
      {
        // Context must hold the CDebateTimerButton the timer is shown on.
        CDebateTimerButton debateButton = (CDebateTimerButton) myTimer.Context;

        // Width -1 means the button has not been laid out yet, and a page without the sizing
        // layout has no sizing button; the name is then taken to fit.
        if ( debateButton.Width > -1 && null != m_timerButtonForSizing )
        {
          double heightBeforeText = 0;

          // set the properties of our timer
          m_timerButtonForSizing.Text = "";
          m_timerButtonForSizing.FontAttributes = debateButton.FontAttributes;
          m_timerButtonForSizing.FontSize = debateButton.FontSize;
          m_timerButtonForSizing.FontFamily = debateButton.FontFamily;

          m_timerButtonForSizing.WidthRequest = debateButton.Width;
          // Height is left free at -1 so that wrapped lines can make it grow.
          m_timerButtonForSizing.HeightRequest = -1;

          ( (StackLayout) m_timerButtonForSizing.Parent ).ForceLayout ();
          heightBeforeText = m_timerButtonForSizing.Height;

          // now add the text
          m_timerButtonForSizing.Text = myTimer.Name;

          ( (StackLayout) m_timerButtonForSizing.Parent ).ForceLayout ();
          // Rounding compares whole units: heights 40.2 empty and 58.6 named round to 40 and 59,
          // so the name wraps and false is returned, while 40.2 against 40.4 counts as a fit.
          if ( Math.Round ( m_timerButtonForSizing.Height ) > Math.Round ( heightBeforeText ) )
            b = false;
        }
      }
      return b;
    }

    //---------------------------------
    public static CResizeObjectEngine CreateResizeEngine ( Page myPage )
    {
      CResizeObjectEngine engine = null;

      try
      {
        engine = new CResizeObjectEngine ( myPage );
      }
      catch
      {

      }
      return engine;
    }
  }
}
