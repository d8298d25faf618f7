// Xamarin.Forms, SimpleIoc and BaseAPIService.Url are process-wide, so test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
