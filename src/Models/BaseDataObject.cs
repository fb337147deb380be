/*
 * Base type for data objects, holding an id, creation and update times, and a version string. Each
 * setter stores the new value and calls OnPropertyChanged only when the value differs from the old
 * one.
 */
using System;

using ZALRIRIA.KeywordFinder.Helpers;

namespace ZALRIRIA.KeywordFinder.Models
{
    public class BaseDataObject : ObservableObject
    {
        string id;
        public string Id
        {
            get { return id; }
            set
            {
                // The comparison is ordinal, so values that differ only in case still count as
                // changes. Setting null over null is skipped.
                if (string.Equals(id, value, StringComparison.Ordinal))
                    return;
                id = value;
                OnPropertyChanged();
            }
        }


        DateTimeOffset createdAt;
        public DateTimeOffset CreatedAt
        {
            get { return createdAt; }
            set
            {
                // DateTimeOffset.Equals compares the instant. For example, 12:00+00:00 over
                // 13:00+01:00 counts as unchanged, so the old offset is kept.
                if (DateTimeOffset.Equals(createdAt, value))
                    return;
                createdAt = value;
                OnPropertyChanged();
            }
        }

        DateTimeOffset updatedAt;
        public DateTimeOffset UpdatedAt
        {
            get { return updatedAt; }
            set
            {
                if (DateTimeOffset.Equals(updatedAt, value))
                    return;
                updatedAt = value;
                OnPropertyChanged();
            }
        }

        string azureVersion;
        public string AzureVersion
        {
            get { return azureVersion; }
            set
            {
                if (string.Equals(azureVersion, value, StringComparison.Ordinal))
                    return;
                azureVersion = value;
                OnPropertyChanged();
            }
        }

        public BaseDataObject()
        {
            // The id is assigned through the property, so OnPropertyChanged runs once during
            // construction with a fresh GUID string.
            Id = Guid.NewGuid().ToString();
        }
    }
}
