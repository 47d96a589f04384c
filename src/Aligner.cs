/*
 * Moves and resizes a group of selected designer controls relative to each other or to the form,
 * and moves each entry's selection overlay by the same amount. Every public method takes an
 * ArrayList of ControlStruct entries and reads geometry from each entry's ctrl. The centering
 * methods write the new position to prop; the other methods write to ctrl. The methods that need
 * several controls return early for zero or one item, while the two centering methods return only
 * on an empty list.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace guie
{
  public class Aligner
  {
    /// <summary>
    /// Owning form, used only for its Width and Height when centering a group.
    /// </summary>
    guiForm guiform;
    public Aligner(guiForm guiform)
    {
      this.guiform = guiform;
    }

    /// <summary>
    /// Shifts the whole group as one block so its bounding box is horizontally centered in the
    /// form, keeping the spacing between controls.
    /// </summary>
    public void CenterHorizontal(ArrayList controls)
    {
      if (controls.Count == 0)
        return;

      int parentWidth = guiform.Width;
      // Starting leftMost past any location means the first control is always picked, even one
      // that begins at or beyond the form's right edge.
      Control ctrlLeftMost = null;
      int leftMost = int.MaxValue;
      int rightMost = 0;

      foreach(ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.X < leftMost)
        {
          leftMost = cstruct.ctrl.Location.X;
          ctrlLeftMost = cstruct.ctrl;
        }
        if (cstruct.ctrl.Location.X + cstruct.ctrl.Width > rightMost)
          rightMost = cstruct.ctrl.Location.X + cstruct.ctrl.Width;
      }

      // For controls spanning X 50 to 150 on a 400-wide form, width is 100, correctLeft is 150 and
      // correction is 50 - 150 = -100, so every item moves 100 pixels right.
      int width = rightMost - leftMost;
      int correctLeft = (parentWidth - width) / 2;
      int correction = ctrlLeftMost.Location.X - correctLeft;

      foreach (ControlStruct cstruct in controls)
      {
        // The same correction goes to every entry's prop and selection, so the group keeps its
        // internal layout and each overlay stays over its item.
        cstruct.prop.Location = new Point(cstruct.prop.Location.X - correction, cstruct.prop.Location.Y);
        cstruct.selection.Location = new Point(cstruct.selection.Location.X - correction, cstruct.selection.Location.Y);
      }
    }

    /// <summary>
    /// Vertical counterpart of CenterHorizontal: a group spanning Y 20 to 80 on a 300-high form
    /// gets correctTop 120 and correction -100.
    /// </summary>
    public void CenterVertical(ArrayList controls)
    {
      if (controls.Count == 0)
        return;

      int parentHeight = guiform.Height;
      Control ctrlTopMost = null;
      int topMost = int.MaxValue;
      int bottomMost = 0;

      foreach(ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.Y < topMost)
        {
          topMost = cstruct.ctrl.Location.Y;
          ctrlTopMost = cstruct.ctrl;
        }
        if (cstruct.ctrl.Location.Y + cstruct.ctrl.Height > bottomMost)
          bottomMost = cstruct.ctrl.Location.Y + cstruct.ctrl.Height;
      }

      int height = bottomMost - topMost;
      int correctTop = (parentHeight - height) / 2;
      int correction = ctrlTopMost.Location.Y - correctTop;

      foreach (ControlStruct cstruct in controls)
      {
        cstruct.prop.Location = new Point(cstruct.prop.Location.X, cstruct.prop.Location.Y - correction);
        cstruct.selection.Location = new Point(cstruct.selection.Location.X, cstruct.selection.Location.Y - correction);
      }
    }

    public void AlignTops(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int topMost = int.MaxValue;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.Y < topMost)
          topMost = cstruct.ctrl.Location.Y;
      }

      foreach (ControlStruct cstruct in controls)
      {
        // Distance this control moves up, which is zero for a control already at the top;
        // subtracting it from the selection's Y keeps the overlay at the same offset from the
        // control.
        int correction = cstruct.ctrl.Location.Y - topMost;
        cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X, topMost);

        cstruct.selection.Location = new Point(cstruct.selection.Location.X, cstruct.selection.Location.Y - correction);
      }
    }

    public void AlignBottoms(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int bottomMost = 0;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.Y + cstruct.ctrl.Height > bottomMost)
          bottomMost = cstruct.ctrl.Location.Y + cstruct.ctrl.Height;
      }

      foreach (ControlStruct cstruct in controls)
      {
        // Gap between this control's bottom edge and the lowest one: with bottomMost 200, a
        // control at Y 150 with height 30 gets correction 20 and new Y 170.
        int correction = bottomMost - cstruct.ctrl.Location.Y - cstruct.ctrl.Height;
        cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X, cstruct.ctrl.Location.Y + correction);

        cstruct.selection.Location = new Point(cstruct.selection.Location.X, cstruct.selection.Location.Y + correction);
      }
    }

    public void AlignLefts(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int leftMost = int.MaxValue;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.X < leftMost)
          leftMost = cstruct.ctrl.Location.X;
      }

      foreach (ControlStruct cstruct in controls)
      {
        int correction = cstruct.ctrl.Location.X - leftMost;
        cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X - correction, cstruct.ctrl.Location.Y);

        cstruct.selection.Location = new Point(cstruct.selection.Location.X - correction, cstruct.selection.Location.Y);
      }
    }

    public void AlignRights(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int rightMost = 0;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Location.X + cstruct.ctrl.Width > rightMost)
          rightMost = cstruct.ctrl.Location.X + cstruct.ctrl.Width;
      }

      foreach (ControlStruct cstruct in controls)
      {
        int correction = rightMost - cstruct.ctrl.Location.X - cstruct.ctrl.Width;
        cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X + correction, cstruct.ctrl.Location.Y);

        cstruct.selection.Location = new Point(cstruct.selection.Location.X + correction, cstruct.selection.Location.Y);
      }
    }

    /// <summary>
    /// Vertically centers every other control on the widest control, which is not moved; among
    /// equally wide controls the first in the list is the reference.
    /// </summary>
    public void AlignMiddles(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int width = 0;
      Control ctrl = null;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Width > width)
        {
          width = cstruct.ctrl.Width;
          ctrl = cstruct.ctrl;
        }
      }

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl != ctrl)
        {
          // Integer halves: a reference at Y 100 with height 30 and a control of height 15 give
          // newY = 100 + 15 - 7 = 108, so odd heights can leave centers a pixel apart.
          int newY = ctrl.Location.Y + ctrl.Height / 2 - cstruct.ctrl.Height / 2;
          int correction = newY - cstruct.ctrl.Location.Y;
          cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X, newY);
          cstruct.selection.Location = new Point(cstruct.selection.Location.X, cstruct.selection.Location.Y + correction);
        }
      }
    }

    /// <summary>
    /// Horizontally centers every other control on the tallest control, which stays put; ties go to
    /// the first in list order.
    /// </summary>
    public void AlignCenters(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int height = 0;
      Control ctrl = null;

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl.Height > height)
        {
          height = cstruct.ctrl.Height;
          ctrl = cstruct.ctrl;
        }
      }

      foreach (ControlStruct cstruct in controls)
      {
        if (cstruct.ctrl != ctrl)
        {
          int newX = ctrl.Location.X + ctrl.Width / 2 - cstruct.ctrl.Width / 2;
          int correction = newX - cstruct.ctrl.Location.X;
          cstruct.ctrl.Location = new Point(newX, cstruct.ctrl.Location.Y);
          cstruct.selection.Location = new Point(cstruct.selection.Location.X + correction, cstruct.selection.Location.Y);
        }
      }
    }

    /// <summary>
    /// Lays controls out in order of X, leaving the leftmost in place and putting each next one
    /// correctDiff pixels after the previous one's right edge.
    /// </summary>
    public void DistributeHoriz(ArrayList controls, int correctDiff)
    {
      if (controls.Count <= 1)
        return;

      SortedList slist = new SortedList();
      foreach (ControlStruct cstruct in controls)
      {
        // On a clash the key is lowered until it is free, so both controls are kept and the later
        // one sorts ahead of the earlier one.
        int key = cstruct.ctrl.Location.X;
        while (slist.ContainsKey(key))
          key--;
        slist.Add(key, cstruct);
      }


      int cnt = 0;
      int lastX = 0;
      foreach(ControlStruct cstruct in slist.Values)
      {
        cnt++;
        if (cnt == 1)
          lastX = cstruct.ctrl.Location.X + cstruct.ctrl.Width;
        else
        {
          // A first control at X 10 with width 50 and correctDiff 5 puts the second at X 65;
          // widths are kept and only the gaps change.
          int correction = ( lastX + correctDiff) - cstruct.ctrl.Location.X;
          cstruct.ctrl.Location = new Point(lastX + correctDiff, cstruct.ctrl.Location.Y);
          cstruct.selection.Location = new Point(cstruct.selection.Location.X + correction, cstruct.selection.Location.Y);
          lastX = cstruct.ctrl.Location.X + cstruct.ctrl.Width;
        }
      }
    }

    /// <summary>
    /// Same as DistributeHoriz along Y, spacing each top edge correctDiff below the previous bottom
    /// edge.
    /// </summary>
    public void DistributeVert(ArrayList controls, int correctDiff)
    {
      if (controls.Count <= 1)
        return;

      SortedList slist = new SortedList();
      foreach (ControlStruct cstruct in controls)
      {
        int key = cstruct.ctrl.Location.Y;
        while (slist.ContainsKey(key))
          key--;
        slist.Add(key, cstruct);
      }


      int cnt = 0;
      int lastY = 0;
      foreach(ControlStruct cstruct in slist.Values)
      {
        cnt++;
        if (cnt == 1)
          lastY = cstruct.ctrl.Location.Y + cstruct.ctrl.Height;
        else
        {
          int correction = (lastY + correctDiff) - cstruct.ctrl.Location.Y;
          cstruct.ctrl.Location = new Point(cstruct.ctrl.Location.X, lastY + correctDiff);
          cstruct.selection.Location = new Point(cstruct.selection.Location.X, cstruct.selection.Location.Y + correction);
          lastY = cstruct.ctrl.Location.Y + cstruct.ctrl.Height;
        }
      }
    }

    /// <summary>
    /// Gives every control the width of the first control in the list, and each control keeps its
    /// left edge.
    /// </summary>
    public void EqualWidth(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int cnt = 0;
      int width = 0;
      foreach (ControlStruct cstruct in controls)
      {
        if (cnt == 0)
        {
          width = cstruct.ctrl.Width;
        }
        else
        {
          // A 100-wide control cut to the first control's 80 gives 20, and the selection shrinks
          // by the same 20 so its margin around the control holds.
          int correction = cstruct.ctrl.Width - width;
          cstruct.ctrl.Width = width;
          cstruct.selection.Width = cstruct.selection.Width - correction;
        }
        cnt++;
      }
    }

    public void EqualHeight(ArrayList controls)
    {
      if (controls.Count <= 1)
        return;

      int cnt = 0;
      int height = 0;
      foreach (ControlStruct cstruct in controls)
      {
        if (cnt == 0)
        {
          height = cstruct.ctrl.Height;
        }
        else
        {
          int correction = cstruct.ctrl.Height - height;
          cstruct.ctrl.Height = height;
          cstruct.selection.Height = cstruct.selection.Height - correction;
        }
        cnt++;
      }
    }

  }
}
