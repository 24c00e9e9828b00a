/*
 * Fills a resolution dropdown and a windowed/fullscreen dropdown from the current Screen state
 * each time the object is enabled. When the user changes either dropdown, the choice is applied
 * straight to Screen. Listeners are added after the options are filled and removed on disable, so
 * refilling never fires them and re-enabling does not add duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using Resolution = UnityEngine.Resolution;

namespace Talrafen.UI
{
    public class DisplayMenu : MonoBehaviour
    {
        [SerializeField] private TMP_Dropdown _dropdownResolution;
        [SerializeField] private TMP_Dropdown _dropdownScreenMode;

        private Resolution[] _supportedResolutions;

        private int _currentResolutionIndex;
        private int _currentScreenModeIndex;

        private void OnEnable()
        {
            UpdateCurrentValues();
            
            _dropdownResolution.onValueChanged.AddListener( OnResolutionChanged );
            _dropdownScreenMode.onValueChanged.AddListener( OnScreenModeChanged );
        }

        private void OnDisable()
        {
            _dropdownResolution.onValueChanged.RemoveListener( OnResolutionChanged );
            _dropdownScreenMode.onValueChanged.RemoveListener( OnScreenModeChanged );
        }

        private void UpdateCurrentValues()
        {
            UpdateCurrentResolutionValues();
            UpdateCurrentScreenModeValues();
        }

        private void UpdateCurrentResolutionValues()
        {
            // Keeps only width and height, so Distinct drops entries that differ only by refresh
            // rate.
            _supportedResolutions = Screen.resolutions.Select( resolution => new Resolution { width = resolution.width, height = resolution.height } ).Distinct().ToArray();
            
            int currentWidth = Screen.width;
            int currentHeight = Screen.height;

            var options = new List<TMP_Dropdown.OptionData>();
            for( int i = 0; i < _supportedResolutions.Length; i++ )
            {
                var text =  $"{_supportedResolutions[i].width}x{_supportedResolutions[i].height}";
                options.Add( new TMP_Dropdown.OptionData( text ) );

                // If no entry matches the current size, _currentResolutionIndex keeps its previous
                // value, 0 on first use.
                if( currentHeight == _supportedResolutions[i].height && currentWidth == _supportedResolutions[i].width )
                {
                    _currentResolutionIndex = i;
                }
            }

            _dropdownResolution.ClearOptions();
            _dropdownResolution.AddOptions( options );
            // Sets the selection without raising onValueChanged, so filling the list does not call
            // SetResolution.
            _dropdownResolution.SetValueWithoutNotify( _currentResolutionIndex );
        }

        private void UpdateCurrentScreenModeValues()
        {
            _dropdownScreenMode.ClearOptions();
            _dropdownScreenMode.AddOptions( new List<TMP_Dropdown.OptionData>()
            {
                new TMP_Dropdown.OptionData( ScriptLocalization.General_Settings_Display_ScreenMode.Windowed ),
                new TMP_Dropdown.OptionData( ScriptLocalization.General_Settings_Display_ScreenMode.Fullscreen ),
            } );

            // Index 0 means windowed and 1 means fullscreen, matching the option order above and
            // OnScreenModeChanged.
            _currentScreenModeIndex = Screen.fullScreen ? 1 : 0;
            _dropdownScreenMode.SetValueWithoutNotify( _currentScreenModeIndex );
        }

        private void OnResolutionChanged( int index )
        {
            // The index is a position in _supportedResolutions, which matches the dropdown because
            // both were built in the same loop.
            Resolution resolution = _supportedResolutions[index];
            Screen.SetResolution( resolution.width, resolution.height, Screen.fullScreen, resolution.refreshRate );
        }

        private void OnScreenModeChanged( int index )
        {
            Screen.fullScreen = index == 1;
        }
    }
}
