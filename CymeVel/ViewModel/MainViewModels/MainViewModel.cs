/*
 * Builds the data for the app's main screen: banners, all courses grouped by category,
 * communities, a podcast block, news, opportunities, the user's own courses, and partner and
 * social-media footers. Each section is fetched from its service on a background task inside
 * ExecuteAPICall, mapped into view elements, and published by replacing the bound collection
 * property. The constructor starts LoadData once. LoadData downloads translations and fills the
 * footer data, starts the section loads, and, once its loading dialog closes, may ask the user
 * whether to opt into the community. Two commands navigate to a page named by a string parameter,
 * with a debounce check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CymeVel.BusinessLogic.Interfaces.API;
using CymeVel.BusinessLogic.Models.API.ApplicationInfo.Output;
using CymeVel.BusinessLogic.Models.API.Banners.Output;
using CymeVel.BusinessLogic.Models.API.Community.Output;
using CymeVel.BusinessLogic.Models.API.Courses.Output;
using CymeVel.BusinessLogic.Models.API.News.Output;
using CymeVel.BusinessLogic.Models.API.Opportunities.Output;
using CymeVel.BusinessLogic.Models.API.ScrubChat.Output;
using CymeVel.BusinessLogic.Models.API.Translation;
using CymeVel.Common;
using CymeVel.Helpers;
using CymeVel.Services.Interfaces;
using static CymeVel.Views.Elements.AllCoursesHorizontalView;
using static CymeVel.Views.Elements.BannerView;
using static CymeVel.Views.Elements.CategoriesCoursesVerticalView;
using static CymeVel.Views.Elements.CommunityHorizontalView;
using static CymeVel.Views.Elements.CourseCardView;
using static CymeVel.Views.Elements.MyCoursesHorizontalView;
using static CymeVel.Views.Elements.OpportunitiesHorizontalView;
using static CymeVel.Views.Elements.ScrubChatHorizontalView;
using static CymeVel.Views.Elements.WhatsNewHorizontalView;
using Xamarin.Forms;

namespace CymeVel.ViewModel.MainViewModels
{
  public class MainViewModel : BaseViewModel
  {
    #region Fields

    /// <summary>
    /// Services are read only after the constructor assigns them.
    /// </summary>
    private readonly IBannersService _bannersService;
    private readonly ICoursesService _coursesService;
    private readonly INewsService _newsService;

    private readonly IOpportunitiesService _opportunitiesService;
    private readonly IApplicationInfoService _applicationInfoService;
    private readonly ICommunityService _communityService;
    private readonly IScrubChatService _scrubChatService;

    /// <summary>
    /// Each bound collection below is replaced as a whole, never edited in place, so one change
    /// notification refreshes the whole section.
    /// </summary>
    private ObservableCollection<AllCoursesHorizontalElement> _allCourses;
    private ObservableCollection<CommunityHorizontalElement> _allCommunities;
    private ObservableCollection<BannerElement> _banners;

    /// <summary>
    /// Loading flags are true only while the matching public load method awaits its background
    /// task.
    /// </summary>
    private bool _loadingMyCoursesVisibility;
    private bool _loadingNewsVisibility;
    private bool _loadingOppVisibility;
    private bool _loadingScrubChatVisibility;

    private ObservableCollection<MyCoursesHorizontalElement> _myCourses;
    /// <summary>
    /// False when the last call to GetMyCourses returned an empty list.
    /// </summary>
    private bool _myCoursesVisibility;
    private ObservableCollection<WhatsNewHorizontalElement> _news;
    private ObservableCollection<OpportunitiesHorizontalElement> _opportunities;
    /// <summary>
    /// A single element rather than a collection, because the podcast service returns one menu
    /// object.
    /// </summary>
    private ScrubChatHorizontalElement _podcasts;

    private ObservableCollection<string> _collaborators;
    private ObservableCollection<string> _corporators;
    private ObservableCollection<string> _socialMedias;
    /// <summary>
    /// Backs RightsText. It is set only from the social-media response.
    /// </summary>
    private string _rightsString;

    private bool _loadingAllCoursesVisibility;
    private bool _loadingAllCommunitiesVisibility;
    private bool _loadingBannersVisibility;
    #endregion

    public MainViewModel(INavigationService navigationService, IBannersService bannersService,
      IOpportunitiesService opportunitiesService,
      INewsService newsService, ICoursesService coursesService, Acr.UserDialogs.IUserDialogs userDialogs, IApplicationInfoService applicationInfoService
      ,ICommunityService communityService, IScrubChatService scrubChatService
      ,ITranslationService translationService)
      : base(navigationService, userDialogs, translationService)
    {
      _bannersService = bannersService;
      _newsService = newsService;
      _coursesService = coursesService;
      _opportunitiesService = opportunitiesService;
      _applicationInfoService = applicationInfoService;
      _communityService = communityService;
      _scrubChatService = scrubChatService;

      // Both hub subscriptions are made before LoadData starts, so notifications that arrive
      // during the first load are not missed.
      ViewModelLocator.Base.SubscribeToHubNotifications();
      ViewModelLocator.CommunityMain.SubscribeToHubNotifications();

      // LoadData is async void, so the constructor returns before any data arrives and cannot
      // observe its failures.
      LoadData();
    }



    #region Properties
    [ExcludeFromCoverage]
    public ObservableCollection<AllCoursesHorizontalElement> AllCourses
    {
      get { return _allCourses; }
      // Every setter raises PropertyChanged even when the new value equals the old one.
      set
      {
        _allCourses = value;
        OnPropertyChanged(nameof(AllCourses));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<CommunityHorizontalElement> AllCommunities
    {
      get { return _allCommunities; }
      set
      {
        _allCommunities = value;
        OnPropertyChanged(nameof(AllCommunities));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<BannerElement> Banners
    {
      get { return _banners; }
      set
      {
        _banners = value;
        OnPropertyChanged(nameof(Banners));
      }
    }

    [ExcludeFromCoverage]
    public ScrubChatHorizontalElement ScrubChatPodcasts
    {
      get { return _podcasts; }
      set
      {
        _podcasts = value;
        OnPropertyChanged(nameof(ScrubChatPodcasts));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<string> Collaborators
    {
      get { return _collaborators; }
      set
      {
        _collaborators = value;
        OnPropertyChanged(nameof(Collaborators));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<string> Corporators
    {
      get { return _corporators; }
      set
      {
        _corporators = value;
        OnPropertyChanged(nameof(Corporators));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<string> SocialMedias
    {
      get { return _socialMedias; }
      set
      {
        _socialMedias = value;
        OnPropertyChanged(nameof(SocialMedias));
      }
    }
    [ExcludeFromCoverage]
    public string RightsText
    {
      get { return _rightsString; }
      set
      {
        _rightsString = value;
        OnPropertyChanged(nameof(RightsText));
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingAllCoursesVisibility
    {
      get { return _loadingAllCoursesVisibility; }
      set
      {
        _loadingAllCoursesVisibility = value;
        OnPropertyChanged("LoadingAllCoursesVisibility");
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingAllCommunitiesVisibility
    {
      get { return _loadingAllCommunitiesVisibility; }
      set
      {
        _loadingAllCommunitiesVisibility = value;
        OnPropertyChanged("LoadingAllCommunitiesVisibility");
      }
    }

    [ExcludeFromCoverage]
    public bool LoadingBannersVisibility
    {
      get { return _loadingBannersVisibility; }
      set
      {
        _loadingBannersVisibility = value;
        OnPropertyChanged("LoadingBannersVisibility");
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingMyCoursesVisibility
    {
      get { return _loadingMyCoursesVisibility; }
      set
      {
        _loadingMyCoursesVisibility = value;
        OnPropertyChanged("LoadingMyCoursesVisibility");
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingNewsVisibility
    {
      get { return _loadingNewsVisibility; }
      set
      {
        _loadingNewsVisibility = value;
        OnPropertyChanged("LoadingNewsVisibility");
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingOppVisibility
    {
      get { return _loadingOppVisibility; }
      set
      {
        _loadingOppVisibility = value;
        OnPropertyChanged("LoadingOppVisibility");
      }
    }
    [ExcludeFromCoverage]
    public bool LoadingScrubChatVisibility
    {
      get { return _loadingScrubChatVisibility; }
      set
      {
        _loadingScrubChatVisibility = value;
        OnPropertyChanged("LoadingScrubChatVisibility");
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<MyCoursesHorizontalElement> MyCourses
    {
      get { return _myCourses; }
      set
      {
        _myCourses = value;
        OnPropertyChanged(nameof(MyCourses));
      }
    }
    [ExcludeFromCoverage]
    public bool MyCoursesVisibility
    {
      get { return _myCoursesVisibility; }
      set
      {
        _myCoursesVisibility = value;
        OnPropertyChanged(nameof(MyCoursesVisibility));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<WhatsNewHorizontalElement> News
    {
      get { return _news; }
      set
      {
        _news = value;
        OnPropertyChanged(nameof(News));
      }
    }
    [ExcludeFromCoverage]
    public ObservableCollection<OpportunitiesHorizontalElement> Opportunities
    {
      get { return _opportunities; }
      set
      {
        _opportunities = value;
        OnPropertyChanged(nameof(Opportunities));
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Same pattern as the other public loaders: show the spinner, then fetch and map on a
    /// thread-pool task through ExecuteAPICall. The spinner is hidden only after that task
    /// completes. Being async void, callers cannot await completion.
    /// </summary>
    public async void LoadAllCourses()
    {
      LoadingAllCoursesVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var courses = _coursesService.GetCourses();
            // Resolves to the private overload that takes the course list, not a recursive call.
            LoadAllCourses(courses);
          });
        }
      );
      LoadingAllCoursesVisibility = false;
    }
    public async void LoadAllCommunities()
    {
      LoadingAllCommunitiesVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var communities = _communityService.GetCommunityList();
            LoadCommunity(communities);
          });
        }
      );
      LoadingAllCommunitiesVisibility = false;
    }

    public async void LoadBanners()
    {
      LoadingBannersVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var banners = _bannersService.GetBanners();
            LoadBanners(banners);
          });
        }
      );
      LoadingBannersVisibility = false;
    }
    public async void LoadScrubChatPodcasts()
    {
      LoadingScrubChatVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var scrubChatMenu = _scrubChatService.GetScrubChatMainMenuList();
            LoadScrubChatPodcasts(scrubChatMenu);
          });
        }
      );
      LoadingScrubChatVisibility = false;
    }
    public async void RefreshLoadNews()
    {
      LoadingNewsVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var news = _newsService.GetNews();
            LoadNews(news);
          });
        }
      );
      LoadingNewsVisibility = false;
    }

    /// <summary>
    /// Unlike the other refresh methods, this one sets no loading flag. LoadMyCourses controls
    /// MyCoursesVisibility instead.
    /// </summary>
    public async void RefreshMyCourses()
    {
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var myCourses = _coursesService.GetMyCourses();
            LoadMyCourses(myCourses);
          });
        }
      );
    }
    public async void RefreshOpportunities()
    {
      LoadingOppVisibility = true;
      await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            var opportunities = _opportunitiesService.GetOpportunities();
            LoadOpportunities(opportunities);
          });
        }
      );
      LoadingOppVisibility = false;
    }

    #endregion

    #region NavigationCommand
    /// <summary>
    /// Backing fields for the lazily created commands. The first get creates each Command, and
    /// later gets return that same instance.
    /// </summary>
    private Command _mainNavigateCommand;
    
    private Command _sliderNavigateCommand;
    [ExcludeFromCoverage]
    public Command MainNavigateCommand => _mainNavigateCommand ?? (_mainNavigateCommand = new Command(ExecuteMainNavigateCommand));


    [ExcludeFromCoverage]
    public Command SliderNavigateCommand => _sliderNavigateCommand ?? (_sliderNavigateCommand = new Command(ExecuteSliderNavigateCommand));

    /// <summary>
    /// The command runs only when EventDebouncer.ShouldBounce returns true for this command's name.
    /// A parameter that is not a string throws on the cast. A null or unmatched string makes
    /// TryParse leave page at the default AppPages value, and NavigateTo is still called with it.
    /// </summary>
    private void ExecuteMainNavigateCommand(object obj)
    {
      if (!EventDebouncer.ShouldBounce(nameof(MainNavigateCommand))) return;
      Enum.TryParse((string)obj, out AppPages page);
      NavigationService.NavigateTo(page);
    }

    /// <summary>
    /// Same logic as ExecuteMainNavigateCommand. It has its own debounce key, so a main tap and a
    /// slider tap do not block each other.
    /// </summary>
    private void ExecuteSliderNavigateCommand(object obj)
    {
      if (!EventDebouncer.ShouldBounce(nameof(SliderNavigateCommand))) return;
      Enum.TryParse((string)obj, out AppPages page);
      NavigationService.NavigateTo(page);
    }


    #endregion
    #region LoadingData
    /// <summary>
    /// Maps each API course to a CourseItem, parsing its hex color, then keeps only a per-category
    /// summary. For example, courses in categories A, B, A yield two elements: A with 2 courses and
    /// B with 1. Each takes the color of the first course seen in its category.
    /// </summary>
    private void LoadAllCourses(IList<Course> courses)
    {
      IList<AllCoursesHorizontalElement> temp = new List<AllCoursesHorizontalElement>();
      IList<CourseItem> courseResult = new List<CourseItem>();

      foreach (var course in courses)
        courseResult.Add(new CourseItem
        {
          Id = course.Id,
          Category = course.Category,
          Color = ColorHelper.FromHex(course.Color),
          CompletedModulesCount = course.CompletedModulesCount,
          LastAttempt = course.LastAttempt,
          Name = course.Title,
          TotalModulesCount = course.AllModulesCount,
          IconUrl = course.IconUrl

        });

      // The individual CourseItems are used only for counting. AllCourses holds the category
      // summaries alone.
      ICollection<CategoryCoursesElement> resultGroup = SortCoursesPerCategories(courseResult);

      foreach (var category in resultGroup)
        temp.Add(new AllCoursesHorizontalElement
        {
          Category = category.Name,
          TotalCoursesCount = category.CourseItems.Count,
          Color = category.CategoryColor
        });

      AllCourses = new ObservableCollection<AllCoursesHorizontalElement>(temp);
    }
    /// <summary>
    /// One element per community entry, in service order. A null list throws on enumeration.
    /// </summary>
    private void LoadCommunity(IList<CommunityEntry> communities)
    {
      IList<CommunityHorizontalElement> temp = new List<CommunityHorizontalElement>();

      foreach (var community in communities)
        temp.Add(new CommunityHorizontalElement
        {
          Icon = community.ImageUrl,
          TitleText = community.Name,
          Action = community.Action
        });

      AllCommunities = new ObservableCollection<CommunityHorizontalElement>(temp);
    }
    /// <summary>
    /// Action text is upper-cased with the current culture. A banner whose ActionText is null
    /// throws NullReferenceException, and in that case Banners is not replaced.
    /// </summary>
    private void LoadBanners(IList<Banner> banners)
    {
      IList<BannerElement> temp = new List<BannerElement>();
      foreach (var banner in banners)
        temp.Add(new BannerElement
        {
          ActionText = banner.ActionText.ToUpper(),
          BackgroundImage = banner.BackgroundImageUrl,
          BackgroundFadedImage = banner.BackgroundFadedImageUrl,
          TitleImage = banner.TitleImageUrl,
          PersonImage = banner.PersonImageUrl,
          Action = banner.Action
        });


      Banners = new ObservableCollection<BannerElement>(temp);
    }
    /// <summary>
    /// Seasons is assigned as the same reference the service returned, not a copy. A null response
    /// throws before ScrubChatPodcasts changes.
    /// </summary>
    private void LoadScrubChatPodcasts(ScrubChatMainMenuListResponse scrubChat)
    {
      ScrubChatHorizontalElement temp = new ScrubChatHorizontalElement();


      temp.Action = scrubChat.Action;
      temp.ActionText = scrubChat.ActionText;
      temp.SubtitleText = scrubChat.Content;
      temp.TitleText = scrubChat.Name;
      temp.Seasons = scrubChat.Seasons;
      ScrubChatPodcasts = temp;
    }

    /// <summary>
    /// Returns true only when GetOptCommunity yields no value, meaning the user has not recorded a
    /// choice yet. If the lambda never assigns, optCommunity stays null and the result is also
    /// true.
    /// </summary>
    private bool ShouldUpdateCommunityFlag()
    {
      bool? optCommunity = null;
      ExecuteAPICall(() =>
      {
        optCommunity = _communityService.GetOptCommunity();
      });
      return !optCommunity.HasValue; 
    }
    /// <summary>
    /// The user's answer is sent on a background task while a loading dialog is shown. Async void,
    /// so the confirm callback does not wait for it.
    /// </summary>
    private async void UpdateOptCommunity(bool answer)
    {
      await Task.Run(() =>
      {
        using (UserDialogsService.Loading())
        {
          ExecuteAPICall(() =>
          {
            _communityService.UpdateOptCommunity(answer);
          });
        }
      });
    }
    /// <summary>
    /// The loading dialog covers only the synchronous work in the task: translations, the three
    /// footer calls and the community-flag check. The four section loaders are async void and
    /// return at their first await, so their fetches continue after the dialog closes.
    /// </summary>
    private async void LoadData()
    {
      // Written inside the background lambda and read after the await. If ExecuteAPICall never
      // reaches the flag assignment, it stays false and no prompt is shown.
      var shouldUpdateCommunityFlag = false;
      using (UserDialogsService.Loading())
      {
        await Task.Run(() =>
        {
          ExecuteAPICall(() =>
          {
            // Translations are downloaded first, before anything later reads TranslationService
            // text, including the confirm dialog below.
            TranslationService.DownloadTranslations();
            var collaborators = _applicationInfoService.GetCollaborators();
            var corporators = _applicationInfoService.GetCorporatePartners();
            var socialMedias = _applicationInfoService.GetSocialMedia();

            LoadCollaborators(collaborators);
            LoadCorporators(corporators);
            LoadSocialMedia(socialMedias);
            LoadBanners();
            LoadAllCourses();
            LoadAllCommunities();
            LoadScrubChatPodcasts();
            shouldUpdateCommunityFlag = ShouldUpdateCommunityFlag();

            // Runs after the opt-in check, still inside the same ExecuteAPICall block.
            ViewModelLocator.Base.GetCommunityNotifications();
          });
        });
      }

      // The prompt is shown only after the loading dialog is disposed, so the two dialogs never
      // overlap.
      if (shouldUpdateCommunityFlag)
      {
        var config = new Acr.UserDialogs.ConfirmConfig
        {
          Title = TranslationService.Community.updateYourProfile,
          Message = TranslationService.Community.updateYourProfileContent,
          OkText = TranslationService.Common.accept,
          CancelText = TranslationService.Common.decline,
          OnAction = (accepted) =>
          {
            UpdateOptCommunity(accepted);
          }
        };
        UserDialogsService.Confirm(config);
      }
    }
    /// <summary>
    /// For an empty list the section is hidden and MyCourses keeps its previous contents. It is not
    /// cleared. A null list throws on the Count check.
    /// </summary>
    private void LoadMyCourses(IList<Course> myCourses)
    {
      if (myCourses.Count == 0)
      {
        MyCoursesVisibility = false;
        return;
      }
      else
        MyCoursesVisibility = true;

      IList<MyCoursesHorizontalElement> temp = new List<MyCoursesHorizontalElement>();
      // Mapping mirrors LoadAllCourses(courses), but each course stays a separate element with no
      // grouping.
      foreach (var course in myCourses)
        temp.Add(new MyCoursesHorizontalElement
        {
          Id = course.Id,
          Category = course.Category,
          CompletedModulesCount = course.CompletedModulesCount,
          TotalModulesCount = course.AllModulesCount,
          LastAttempt = course.LastAttempt,
          Name = course.Title,
          Color = ColorHelper.FromHex(course.Color),
          IconUrl = course.IconUrl

        });


      MyCourses = new ObservableCollection<MyCoursesHorizontalElement>(temp);
    }

    /// <summary>
    /// Action text is upper-cased with the current culture, as in LoadBanners. A null ActionText
    /// throws before News is replaced.
    /// </summary>
    private void LoadNews(IList<NewsEntry> news)
    {
      IList<WhatsNewHorizontalElement> temp = new List<WhatsNewHorizontalElement>();
      foreach (var newsItem in news)
        temp.Add(new WhatsNewHorizontalElement
        {
          ActionText = newsItem.ActionText.ToUpper(),
          Icon = newsItem.ImageUrl,
          Logo = newsItem.LogoUrl,
          SubtitleText = newsItem.Content,
          TitleText = newsItem.Name,
          Action = newsItem.Action
        });


      News = new ObservableCollection<WhatsNewHorizontalElement>(temp);
    }

    /// <summary>
    /// Uses the opportunity's home-screen fields, HomeActionText and HomeAction, not any other
    /// action fields.
    /// </summary>
    private void LoadOpportunities(IList<Opportunity> opportunities)
    {
      IList<OpportunitiesHorizontalElement> temp = new List<OpportunitiesHorizontalElement>();
      foreach (var opp in opportunities)
        temp.Add(new OpportunitiesHorizontalElement
        {
          ActionText = opp.HomeActionText,
          Icon = opp.ImageUrl,
          SubtitleText = opp.Content,
          TitleText = opp.Title,
          Action = opp.HomeAction
        });

      Opportunities = new ObservableCollection<OpportunitiesHorizontalElement>(temp);
    }

    /// <summary>
    /// A null dictionary leaves Collaborators unchanged. Only the values are kept, in the
    /// dictionary's enumeration order, and the keys are discarded.
    /// </summary>
    private void LoadCollaborators(Dictionary<string, string> collaborators)
    {
      if (collaborators == null || collaborators.Values == null)
        return;
      IList<string> listValues = collaborators.Values.ToList();
      Collaborators = new ObservableCollection<string>(listValues);
    }

    /// <summary>
    /// Same rule as LoadCollaborators: null input keeps the previous Corporators, otherwise only
    /// the dictionary values are published.
    /// </summary>
    private void LoadCorporators(Dictionary<string, string> corporators)
    {
      if (corporators == null || corporators.Values == null)
        return;
      IList<string> listValues = corporators.Values.ToList();
      Corporators = new ObservableCollection<string>(listValues);
    }

    /// <summary>
    /// Unlike the partner loaders, null input or null items still publishes an empty SocialMedias
    /// collection, and RightsText keeps its previous value. Only each item's ImageUrl is kept.
    /// </summary>
    private void LoadSocialMedia(SocialMedia socialMedia)
    {
      IList<string> result = new List<string>();
      if (socialMedia != null && socialMedia.items != null)
      {
        RightsText = socialMedia.text;
        foreach (var item in socialMedia.items)
          result.Add(item.ImageUrl);
      }

      SocialMedias = new ObservableCollection<string>(result);
    }


    /// <summary>
    /// Groups courses by exact, case-sensitive category name, in order of first appearance. Each
    /// lookup scans the groups found so far, so the cost grows with courses times categories.
    /// </summary>
    private List<CategoryCoursesElement> SortCoursesPerCategories(IList<CourseItem> courses)
    {
      List<CategoryCoursesElement> result = new List<CategoryCoursesElement>();
      foreach (var course in courses)
      {
        // A new group copies the first course's color. Later courses in that category do not
        // change it.
        if (result.All(x => x.Name != course.Category))
          result.Add(new CategoryCoursesElement
          {
            Name = course.Category,
            CourseItems = new List<CourseItem> { course },
            CategoryColor = course.Color,
          });
        else
        {
          var tempCat = result.First(x => x.Name == course.Category);
          tempCat.CourseItems.Add(course);
        }
      }

      return result;
    }
    #endregion
  }
}
